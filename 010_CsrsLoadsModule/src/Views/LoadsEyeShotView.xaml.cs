/*
 * A view that hosts a 3D viewer and draws loads for whichever view currently fills
 * "LoadsViewRegion". On Loaded, Initialize clears the viewer and initializes the view model's
 * static Viewer. It then matches the region's text against four view type names and asks the view
 * model to draw that load type and apply matching view settings. Setting a new view model clears
 * the viewer first, and resizing the viewer zooms to fit everything.
 */
using System;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.LoadsModule.ViewModels;
using Microsoft.Practices.Unity;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for LoadsEyeShotView.xaml
    /// </summary>
    public partial class LoadsEyeshotView : BaseView
    {
        /// <summary>
        /// Filled in Initialize from DataContext; it is null if the DataContext is not a
        /// LoadsEyeshotViewModel.
        /// </summary>
        LoadsEyeshotViewModel m_loadsEyeShotViewModel;

        #region Constructor
        public LoadsEyeshotView()
        {
            InitializeComponent();

            Loaded += LoadsEyeshotView_Loaded;
            Unloaded += LoadsEyeshotView_Unloaded; 
        }

        #endregion


        #region Interface

        #region properties

        [Dependency("LoadsEyeshotViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                // Clearing before swapping the DataContext keeps the previous view model's drawing
                // from staying on screen.
                viewer.Clear();
                base.DataContext = value;
            }
        }
        #endregion
        #endregion

        #region Event Handlers
        private void LoadsEyeshotView_Unloaded(object sender, RoutedEventArgs e)
        {            
        }

        private void LoadsEyeshotView_Loaded(object sender, RoutedEventArgs e)
        {
            Initialize();
        }

        public void Initialize()
        {
            // Initialize runs on every Loaded, so the view is rebuilt each time it is attached to
            // the visual tree.
            m_loadsEyeShotViewModel = this.DataContext as LoadsEyeshotViewModel;
            viewer.Clear();
            LoadsEyeshotViewModel.Viewer.InitializeView();
            // The region object is matched through its ToString text, which for a type without an
            // override is its full type name.
            object oLoadsViewRegion = CsrsFrameworkHelper.ResolveObjectBasedOnString("LoadsViewRegion");
            if (null != oLoadsViewRegion)
            {
                    // A CompareTo result of 0 means the strings are equal. When no branch matches,
                    // nothing is drawn and the viewer stays cleared.
                    if (oLoadsViewRegion.ToString().CompareTo(@"Csrs.LoadsModule.Views.SteelCoilView") == 0)
                    {
                        m_loadsEyeShotViewModel.DrawLoadType("SteelCoilView");
                        LoadsEyeshotViewModel.Viewer.ApplyViewSettings("SteelCoilView");
                    }
                    else if (oLoadsViewRegion.ToString().CompareTo(@"Csrs.LoadsModule.Views.CargoHoldView") == 0)
                    {
                        (DataContext as LoadsEyeshotViewModel).DrawLoadType("CargoHoldView");
                        LoadsEyeshotViewModel.Viewer.ApplyViewSettings("CargoHoldView");
                    }
                    else if (oLoadsViewRegion.ToString().CompareTo(@"Csrs.LoadsModule.Views.CargoTankView") == 0)
                    {
                        (DataContext as LoadsEyeshotViewModel).DrawLoadType("CargoTankView");
                        LoadsEyeshotViewModel.Viewer.ApplyViewSettings("CargoTankView");
                    }
                    else if (oLoadsViewRegion.ToString().CompareTo(@"Csrs.LoadsModule.Views.DraughtView") == 0)
                    {
                        (DataContext as LoadsEyeshotViewModel).DrawLoadType("DraughtView");
                        LoadsEyeshotViewModel.Viewer.ApplyViewSettings("DraughtView");
                    }   
            }
 
        }

        private void viewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The static Viewer may not exist yet when a size change arrives, so the zoom is
            // skipped in that case.
            if (null != LoadsEyeshotViewModel.Viewer)
            {
                LoadsEyeshotViewModel.Viewer.ZoomFitAll();                
            }
        }
        #endregion
    }
}
