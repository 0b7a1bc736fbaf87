/*
 * A print-preview window bound to the shared ApplicationViewModel. Opening it clears the view
 * model's main-window preview flag, and the Print button sets it. Escape closes the window.
 */
using Csrs.UserInterface.ViewModels;
using System.Windows;
using System.Windows.Input;

namespace Csrs.UserInterface
{
    /// <summary>
    /// Interaction logic for PrintPreview.xaml
    /// </summary>
    public partial class PrintPreview : Window
    {
        private ApplicationViewModel appViewModel;

        public PrintPreview(Csrs.UserInterface.ViewModels.ApplicationViewModel viewModel)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            this.DataContext = viewModel;
            this.PreviewKeyDown += new KeyEventHandler(PrintPreview_PreviewKeyDown);
            this.appViewModel = viewModel;
            // The flag is set to false when the window opens, so it becomes true only after Print
            // is clicked.
            this.appViewModel.UpdateMainWindowPrintPreview(false);
        }

        private void PrintPreview_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        private void printButton_Click(object sender, RoutedEventArgs e)
        {
            this.appViewModel.UpdateMainWindowPrintPreview(true);
        }
    }
}
