/*
 * A print-options dialog whose buttons and keys act on the shared ApplicationViewModel, which is
 * also its data context. Opening the dialog clears the main-window preview flag and all three
 * print options. OK asks the view model to start printing. Cancel and Escape clear the preview,
 * graphic and FEA options and then close the dialog.
 */
using Csrs.UserInterface.ViewModels;
using System.Windows;
using System.Windows.Input;

namespace Csrs.UserInterface
{
    /// <summary>
    /// Interaction logic for PrintOptions.xaml
    /// </summary>
    public partial class PrintOptions : Window
    {

        private ApplicationViewModel appViewModel;

        public PrintOptions(Csrs.UserInterface.ViewModels.ApplicationViewModel viewModel)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            this.DataContext = viewModel;
            this.PreviewKeyDown += new KeyEventHandler(PrintOptions_PreviewKeyDown);
            this.appViewModel = viewModel;
            // These are cleared so each opening starts with no option selected and no preview
            // shown.
            this.appViewModel.UpdateMainWindowPrintPreview(false);
            this.appViewModel.SetGraphicPrintOption(false);
            this.appViewModel.SetFeaPrintOption(false); 
            this.appViewModel.SetBothPrintOption(false); 
        }

        private void PrintOptions_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape does the same as the Cancel button.
            if (e.Key == Key.Escape)
            {
                this.appViewModel.UpdateMainWindowPrintPreview(false);
                this.appViewModel.SetGraphicPrintOption(false);
                this.appViewModel.SetFeaPrintOption(false);
                this.Close();
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // The dialog stays open here; starting the print is left to the view model.
            this.appViewModel.StartPrintProcess();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.appViewModel.UpdateMainWindowPrintPreview(false);
            this.appViewModel.SetGraphicPrintOption(false);
            this.appViewModel.SetFeaPrintOption(false);
            this.Close();
        } 

    }
}
