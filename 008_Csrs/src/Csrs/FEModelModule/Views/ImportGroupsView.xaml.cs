using System.Windows;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Unity;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Interaction logic for ImportGroupsView.xaml
    /// </summary>
    public partial class ImportGroupsView : Window, IImportGroupsView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportGroupsView"/> class
        /// </summary>
        public ImportGroupsView()
        {
            this.InitializeComponent();
            // Owning the main window keeps the dialog above it and minimises it along with it.
            this.Owner = Application.Current.MainWindow;
        }
        /// <summary>
        /// Gets or sets ViewModel property
        /// </summary>
        [Dependency("ImportGroupsViewModel")]
        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }

        /// <summary>
        /// Shows the window as a modal dialog owned by the main window
        /// </summary>
        public bool? ShowWindowDialog()
        {
            // Owner is set again before showing, in case the main window has changed since
            // construction.
            this.Owner = Application.Current.MainWindow;
            // Blocks until closed; the result is null or the DialogResult the dialog set.
            return this.ShowDialog();
        }
    }
}
