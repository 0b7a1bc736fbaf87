/*
 * Code-behind for a window that receives its view model through Unity and stores it as its
 * DataContext. The window centres itself on screen and shows a message box when its content is
 * rendered.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Csrs.LoadsModule.ViewModels;
using Csrs.LoadsModule.Views;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System.Windows.Controls;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Interaction logic for ImportFELocalModelView.xaml
    /// </summary>
    public partial class ImportFELocalModelView : Window
    {
        [Dependency("ImportFELocalModelDialogViewModel")]
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        public ImportFELocalModelView()
        {
            InitializeComponent();
            // Set after InitializeComponent, so it overrides any startup location in the XAML; it
            // must be set before the window is shown to take effect.
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        /// <summary>
        /// WPF raises ContentRendered once, after the window's content is first rendered, so the
        /// message box appears once each time a window instance is shown.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            MessageBox.Show("ContentRendered: ");
        }
    }
}
