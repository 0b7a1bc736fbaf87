/*
 * WPF view with a compartment tab control whose view model Unity injects by the name
 * "CompartmentViewModel" and keeps as its DataContext.
 */
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Unity;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for CompartmentView.xaml
    /// </summary>
    public partial class CompartmentView : BaseView
    {
        public CompartmentView()
        {
            InitializeComponent();
        }

        [Dependency("CompartmentViewModel")]
        public override IViewModel ViewModel
        {
            // DataContext is the only storage, so XAML bindings see the injected view model.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }

        #region Event Handlers
        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires each time the view enters the visual tree, so the first tab is
            // reselected every time.
            tabCompartments.SelectedIndex = 0;
        }
        #endregion
    }
}
