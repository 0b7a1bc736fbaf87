/*
 * WPF dialog view for importing an FE model; its code-behind only builds its components and
 * exposes its DataContext as the view model.
 */
using Csrs.Stage2.Common;
using Csrs.Common.Base;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Common.Interfaces;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Unity;
using Csrs.Common.Command;


namespace Csrs.FEModelModule
{
    /// <summary>
    /// Interaction logic for ImportFEModelDialog.xaml
    /// </summary>
    public partial class ImportFEModelDialog : Csrs.Common.Base.BaseView, Csrs.Stage2.Common.ViewInterfaces.IImportFEModel
    {
        public ImportFEModelDialog()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Unity property injection fills this with the view model registered under
        /// "ImportFEModelDialogViewModel" when the container builds the view; get returns null
        /// while DataContext is unset.
        /// </summary>
        [Dependency("ImportFEModelDialogViewModel")]
        public  IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}
