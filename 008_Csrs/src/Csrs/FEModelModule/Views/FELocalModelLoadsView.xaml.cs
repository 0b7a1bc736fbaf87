/*
 * Code-behind for a window that receives its view model through Unity under the name
 * FELocalModelLoadsViewModel. The setter stores that view model as the window's DataContext, and
 * the constructor only builds the content defined in XAML.
 */
using Csrs.CustomControls;
using Csrs.Common.Interfaces;
using Csrs.LoadsModule.ViewModels;
using Csrs.LoadsModule.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Commands;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Interaction logic for FELocalModelLoadsView.xaml
    /// </summary>
    public partial class FELocalModelLoadsView : Window
    {
        [Dependency("FELocalModelLoadsViewModel")]
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        private LoadCaseDetailsViewModel m_loadCaseVM = null; 
        public FELocalModelLoadsView()
        {
            InitializeComponent();
        }
    }
}
