/*
 * Hosts a grid and a collapsible graphics area in two grid rows, and implements the IBasicDataView
 * toggles that show or hide that area. GraphicsRegionVisibility stores the requested state in
 * m_canShow and sizes the rows from the height of the main content region's view.
 * BaseView_SizeChanged reads the same flag to apply that sizing again on every resize.
 * GraphicsRegionView is placed into BDGR only when the area goes from collapsed to shown, and
 * hiding clears it, so graphics content exists only while the area is visible.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Unity;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for BasicDataGraphicsView.xaml
    /// </summary>
    public partial class BasicDataGraphicsView : BaseView ,IBasicDataView
    {
        #region Constructor
        public BasicDataGraphicsView() : base()
        {
            InitializeComponent();
            

        }


        #endregion
        #region Properties
        /// <summary>
        /// Unity injects the view model registered under this name. It is kept only as DataContext,
        /// so the getter returns null when DataContext is not an IViewModel.
        /// </summary>
        [Dependency("BasicDataGraphicsViewModel")]
        public override IViewModel ViewModel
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
        /// <summary>
        /// This is the last state passed to GraphicsRegionVisibility and is read on resize. It
        /// starts false, so a resize before the first call collapses the graphics row.
        /// </summary>
        private bool m_canShow = false;
        void IBasicDataView.GraphicsRegionVisibility(bool canShow)
        {
            m_canShow = canShow;
            // A show request while BDGR is already visible only updates m_canShow, and the rows
            // are resized on the next SizeChanged.
            if (BDGR.Visibility == Visibility.Collapsed && canShow)
            {
                // The main content region's view must be a BaseView, or the cast gives null and
                // reading ActualHeight throws. Row limits scale with its height; for example, an
                // 800-pixel view caps the graphics row at 800 × DefaultGraphicsHeightPercent.
                BaseView _baseView = CsrsFrameworkHelper.GetContainerView(
                                                         Csrs.Common.Constants.RegionName.MainContentRegion) as BaseView;

                this.GraphicsRow.MaxHeight = _baseView.ActualHeight *
                                         DefaultGraphicsHeightPercent;

                this.GraphicsRow.MinHeight = _baseView.ActualHeight *
                                          DefaultGridHeightPercent;

                this.GridRow.MinHeight = _baseView.ActualHeight *
                                          DefaultGridHeightPercent;


                BDGR.Visibility = Visibility.Visible;
                BDGR.MaxHeight = 450;

                // Layout is forced before GraphicsRegionView is resolved, so the new row sizes and
                // visibility are in effect when it is added.
                this.UpdateLayout();

                BDGR.Content = CsrsFrameworkHelper.ResolveContainerObject<GraphicsRegionView>("GraphicsRegionView");

            }
            else if (canShow == false)
            {
                this.GraphicsRow.MaxHeight = 0;
                this.GraphicsRow.MinHeight = 0;

                if (this.GridRow.MaxHeight != Double.PositiveInfinity)
                {
                    this.GridRow.MaxHeight = Double.PositiveInfinity;
                }

                BDGR.Visibility = Visibility.Collapsed;
                BDGR.MaxHeight = 0;
                BDGR.Content = null;

                // After the reset to infinity, the grid row's maximum is set again from the region
                // height times DefaultGraphicsHeightPercent, so its final cap follows the current
                // region size.
                BaseView _baseView = CsrsFrameworkHelper.GetContainerView(
                                                      Csrs.Common.Constants.RegionName.MainContentRegion) as BaseView;

                //ActualHeight property
                this.GridRow.MaxHeight = _baseView.ActualHeight *
                                            DefaultGraphicsHeightPercent;

                this.UpdateLayout();
            }
        }
        void IBasicDataView.SplitterVisibility(bool canShow)
        {
            this.BDSplitter.Visibility = (canShow == true ? Visibility.Visible : Visibility.Collapsed);
        }
        #endregion

        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // This repeats the show or hide sizing for the stored state. Unlike
            // GraphicsRegionVisibility, the show path keeps BDGR's existing content and does not
            // resolve a new GraphicsRegionView.
            if (m_canShow == true)
            {
                BaseView _baseView = CsrsFrameworkHelper.GetContainerView(
                                                        Csrs.Common.Constants.RegionName.MainContentRegion) as BaseView;

                this.GraphicsRow.MaxHeight = _baseView.ActualHeight *
                                        DefaultGraphicsHeightPercent;

                this.GraphicsRow.MinHeight = _baseView.ActualHeight *
                                         DefaultGridHeightPercent;

                this.GridRow.MinHeight = _baseView.ActualHeight *
                                         DefaultGridHeightPercent;


                BDGR.Visibility = Visibility.Visible;
                BDGR.MaxHeight = 450;

                this.UpdateLayout();

            }
            else if (m_canShow == false)
            {
                this.GraphicsRow.MaxHeight = 0;
                this.GraphicsRow.MinHeight = 0;

                if (this.GridRow.MaxHeight != Double.PositiveInfinity)
                {
                    this.GridRow.MaxHeight = Double.PositiveInfinity;
                }

                BDGR.Visibility = Visibility.Collapsed;
                BDGR.MaxHeight = 0;
                BDGR.Content = null;

                BaseView _baseView = CsrsFrameworkHelper.GetContainerView(
                                                      Csrs.Common.Constants.RegionName.MainContentRegion) as BaseView;

                //ActualHeight property
                this.GridRow.MaxHeight = _baseView.ActualHeight *
                                            DefaultGraphicsHeightPercent;


                this.UpdateLayout();
            }

        }

        /// <summary>
        /// These BaseView overrides return this view's named grid and graphics content controls.
        /// </summary>
        public override ContentControl GetGrid()
        {
            return Grid;
        }

        public override ContentControl GetViewer()
        {
            return BDGR;
        }
    }
}
