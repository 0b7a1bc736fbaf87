/*
 * Code-behind for the stiffener graphics panel. It hosts the ResourceView drawing surface and
 * forces it to re-measure on load. When the project library region exists, it hands that surface
 * to the StiffenersViewModel in its DataContext and sizes the view model's view from the main
 * content region. Cleanup lets the owner empty the drawing before the view is swapped out.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.Base;
using Microsoft.Practices.Prism.Regions;
using System.Windows.Resources;
using System.Resources;
using Csrs.Modeler;
using Csrs.BasicDataModule.ViewModels;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for StiffenerGraphicsView.xaml
    /// </summary>
    public partial class StiffenerGraphicsView : BaseView
    {
        /// <summary>
        /// Kept for the load handler, which checks whether the project library region exists and
        /// reads the main content region's height.
        /// </summary>
        private IRegionManager m_regionmgr;
        public StiffenerGraphicsView(IRegionManager m_region)
        {
            this.m_regionmgr = m_region;
            InitializeComponent();
        }

        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            // Forces a layout pass first, so ResourceView's ActualHeight is measured before it is
            // read.
            this.UpdateLayout();
            if (ResourceView.ActualHeight > 1)
            {
                // Moves MinHeight just above the current height and then just below it, running a
                // layout pass after each step, so the viewport is measured again at new sizes
                // before settling on a floor of 100. For example, a height of 300 gives 301, then
                // the new height minus 1, then 100.
                ResourceView.MinHeight = ResourceView.ActualHeight + 1;
                this.UpdateLayout();
                ResourceView.MinHeight = ResourceView.ActualHeight - 1;
                this.UpdateLayout();
                ResourceView.MinHeight = 100;
                this.UpdateLayout();
            }
            // The view model set-up below runs only when the project library region is registered.
            if (m_regionmgr.Regions.ContainsRegionWithName("ProjectLibraryRegion"))
            {
                var stiffenerVM = (StiffenersViewModel)this.DataContext;
                stiffenerVM.resourceViewport = ResourceView;

                var outerGridHeight = (m_regionmgr.Regions["MainContentRegion"].ActiveViews.FirstOrDefault() as BaseView).ActualHeight;
                // Uses half of the main content height, so a main view 800 high gives the view a
                // MinHeight of 400.
                stiffenerVM.view.MinHeight = outerGridHeight / 2;
                // NaN returns Height and Width to automatic sizing, so the view sizes to its
                // content within the new minimum before the second nudge runs.
                stiffenerVM.view.Height = double.NaN;
                stiffenerVM.view.Width = double.NaN;
                this.UpdateLayout();
                if (ResourceView.ActualHeight > 1)
                {
                    ResourceView.MinHeight = ResourceView.ActualHeight + 1;
                    this.UpdateLayout();
                    ResourceView.MinHeight = ResourceView.ActualHeight - 1;
                    this.UpdateLayout();
                    ResourceView.MinHeight = 100;
                    this.UpdateLayout();
                }
            }
        }

        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>Takes the drawing off the resource canvas before the view is replaced.</summary>
        public void Cleanup()
        {
            ResourceView.ClearEntities();
        }
    }
}
