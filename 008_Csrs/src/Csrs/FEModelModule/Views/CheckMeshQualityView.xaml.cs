using System.Windows;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// The mesh quality check dialog: model file, coincident node tolerance, check and results.
    /// </summary>
    public partial class CheckMeshQualityView : Window
    {
        [Dependency("CheckMeshQualityViewModel")]
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        public CheckMeshQualityView()
        {
            InitializeComponent();
        }
    }
}
