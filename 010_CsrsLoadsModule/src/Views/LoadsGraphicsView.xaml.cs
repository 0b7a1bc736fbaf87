/*
 * A container view that shows a grid area (Grd) and a graphics region (LGR), separated by a
 * splitter. Through ILoadsView it toggles the graphics region and the splitter. The first time the
 * region is shown, it is filled with a LoadsEyeshotView resolved from the container, and that view
 * is reused afterwards. GetGrid and GetViewer forward to the hosted content view when it is one of
 * the listed types, and otherwise return this view's own containers. On resize, the main grid's
 * width follows the main content region's width.
 */
using Csrs.BasicDataModule.Views;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Microsoft.Practices.Unity;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for LoadsGraphicsView.xaml
    /// </summary>
    public partial class LoadsGraphicsView : BaseView, ILoadsView   
    {
        private bool m_canShow = false;
        private bool m_isLoading = false;
        #region Constructor
        public LoadsGraphicsView()
        {
            InitializeComponent();
        }

        #endregion


        #region Interface

        #region properties

        [Dependency("LoadsGraphicsViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion
        #endregion


        /// <summary>
        /// Controls the visibility of the Graphics region
        /// </summary>
        /// <param name="canShow"></param>
        void ILoadsView.GraphicsRegionVisibility(bool canShow)
        {
                m_canShow = canShow;

            // The eyeshot content is resolved only on a collapsed-to-visible change; asking to
            // show a region that is already visible does nothing.
            if (this.LGR.Visibility == System.Windows.Visibility.Collapsed && canShow == true)
            {
                object region = CsrsFrameworkHelper.ResolveObjectBasedOnString("MainContentRegion");
                this.LGR.Visibility = System.Windows.Visibility.Visible;
                // Content is created once and reused later, so hiding and showing the region again
                // keeps the same eyeshot view.
                if ( null == LGR.Content)
                {
                    LGR.Content = CsrsFrameworkHelper.ResolveContainerObject<LoadsEyeshotView>("LoadsEyeshotView");
                }
            }
            else if (canShow == false)
            {
                // Hiding only collapses the region; its content stays in place.
                this.LGR.Visibility = System.Windows.Visibility.Collapsed;
            }
            m_canShow = true;
        }

        /// <summary>
        /// Controls the visibility of the Splitter
        /// </summary>
        /// <param name="canShow"></param>
        void ILoadsView.SplitterVisibility(bool canShow)
        {
            // The splitter is shown or hidden on its own and does not follow the graphics region
            // automatically.
            this.LSplitter.Visibility = canShow == true ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // This assumes "MainContentRegion" resolves to a BaseView; the grid is then sized to
            // that region's current rendered width.
            BaseView region = CsrsFrameworkHelper.ResolveObjectBasedOnString("MainContentRegion") as BaseView;
            this._MainGrid.Width = region.ActualWidth;
        }

        #region IBaseDataLoadsView

        /// <summary>
        /// Returns the view that contains the grid
        /// </summary>
        /// <returns></returns>
        public override ContentControl GetGrid()
        {
            // Grd must have content here. Its full type name decides whether the grid request is
            // forwarded to that view's own GetGrid.
            string type = this.Grd.Content.GetType().ToString();
            if (type.Equals(@"Csrs.LoadsModule.Views.BendingMomentView") || type.Equals(@"Csrs.LoadsModule.Views.ShearForceView") || type.Equals(@"Csrs.LoadsModule.Views.DeckLoadingView") || type.Equals(@"Csrs.LoadsModule.Views.OTLoadCaseControlView"))
            {
                return ((BaseView)this.Grd.Content).GetGrid();
            }
            else
            {
                return this.Grd;
            }
        }

        /// <summary>
        /// Returns the view that contains the graphic viewport
        /// </summary>
        /// <returns></returns>
        public override ContentControl GetViewer()
        {
            string type = this.Grd.Content.GetType().ToString();
            // OTLoadCaseControlView is forwarded for GetGrid but not here, so for that content the
            // viewer returned is this view's LGR.
            if (type.Equals(@"Csrs.LoadsModule.Views.BendingMomentView") || type.Equals(@"Csrs.LoadsModule.Views.ShearForceView") || type.Equals(@"Csrs.LoadsModule.Views.DeckLoadingView"))
            {
                return ((BaseView)this.Grd.Content).GetViewer();
            }
            else
            {
                return this.LGR;
            }
        }
        #endregion

    }
}
