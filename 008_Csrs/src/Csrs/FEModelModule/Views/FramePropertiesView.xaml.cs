/*
 * Code-behind that stores the view model injected by Unity under the name
 * "FramePropertiesViewModel" as its DataContext. When the selection in the frame properties grid
 * changes, it passes the change on to that view model.
 */
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;
using Infragistics.Windows.DataPresenter.Events;
using System.Windows;
using Csrs.FEModelModule.ViewModel;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Interaction logic for FramePropertiesView.xaml
    /// </summary>
    public partial class FramePropertiesView : BaseView
    {
        public FramePropertiesView()
        {
            this.InitializeComponent();
        }
        [Dependency("FramePropertiesViewModel")]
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

        private void framePropertiesGrid_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The event arguments are not passed on, so HandleSelectedItemsChanged gets no details
        /// about the changed items from this handler.
        /// </summary>
        private void framePropertiesGrid_SelectedItemsChanged_1(object sender, SelectedItemsChangedEventArgs e)
        {
            (DataContext as FramePropertiesViewModel).HandleSelectedItemsChanged();
        }

        
    }
}
