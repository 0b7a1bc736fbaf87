using Microsoft.Practices.Unity;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Csrs.CustomControls;
using System.Text.RegularExpressions;

namespace Csrs.FatigueAssessmentModule.Views
{
    /// <summary>
    /// Interaction logic for FatigueFMScreeningView.xaml
    /// </summary>
    public partial class FatigueFMScreeningView : BaseView
    {
        public FatigueFMScreeningView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unity resolves the view model registered under this name and stores it as DataContext,
        /// which the XAML bindings read.
        /// </summary>
        [Dependency("FatigueFMScreeningViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Event to prevent special characters in the TextBox and TextBoxRename
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void text_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Applies to both structure-name boxes; any character outside this class cancels the
            // input before the TextBox sees it.
            string pattern = "[^a-zA-Z0-9-_]";
            if (Regex.IsMatch(e.Text, pattern))
                e.Handled = true;            
        }
        private void structureName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
             if (e.Key == Key.Escape)
            {
                    // Escape returns the combo box to selection only.
                    structureName.IsEditable = false;
            }
        }
        /// <summary>
        /// Event to prevent input of special characters in TornenoTextBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TornenoTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // One disallowed character rejects the whole composed text, since e.Text can hold
            // several characters; marking it handled stops it reaching the box.
            string pattern = "[^0-9-.,]";
            if (Regex.IsMatch(e.Text, pattern))
                e.Handled = true;
        }
        /// <summary>
        /// Event to focus the new structure textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void text_Loaded(object sender, RoutedEventArgs e)
        {
            // Selecting all lets typing replace the existing text straight away.
            Keyboard.Focus(textStructureName);
            textStructureName.SelectAll();            
        }

        private void text_Loaded_Rename(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(textStructureReName);
            textStructureReName.SelectAll();            
        }
    }
}
