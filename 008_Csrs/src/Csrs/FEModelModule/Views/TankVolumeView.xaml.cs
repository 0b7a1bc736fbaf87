/*
 * Hosts a grid that selects a record once the view has loaded, and takes its view model from
 * Unity. The selection is queued on the dispatcher from the Loaded handler, and the injected view
 * model is stored as the DataContext.
 */
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.FEModelModule.Views;
using Microsoft.Practices.Unity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Interaction logic for TankVolumeView.xaml
    /// </summary>
    public partial class TankVolumeView : BaseView
    {

        public TankVolumeView()
        {
            InitializeComponent();
            this.Loaded += TankVolumeView_Loaded;
        }

        private void TankVolumeView_Loaded(object sender, RoutedEventArgs e)
        {
            // BeginInvoke queues the selection to run after the Loaded handler returns, not inside
            // it.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                CsrsXamGridHelper.SelectRecordinGrid(TankVolumeGrid, "SelectRowBasedonGroupTree");
            }));
        }

        /// <summary>
        /// Unity injects the view model registered under this name; the setter makes it the
        /// DataContext, and the getter casts it back.
        /// </summary>
        [Dependency("TankVolumeViewViewModel")]
        public override IViewModel ViewModel
        {
            get => (IViewModel)base.DataContext;
            set => base.DataContext = value;
        }
    }
}
