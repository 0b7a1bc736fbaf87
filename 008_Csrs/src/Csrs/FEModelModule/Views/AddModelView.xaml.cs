/*
 * Form for adding a model, with a name box, a hatch-coaming check box and a note group box whose
 * position follows the name length. Its view model is kept in DataContext. The code-behind filters
 * typed characters and copies the check box state into AddModelViewModel.
 */
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Stage2.Common;
using System.Windows.Controls;
using System.Windows;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.Common.Interfaces;
using Csrs.Common.Base;
using System.Windows.Input;
using Csrs.Interfaces;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Prism.Regions;
using Csrs.Common.Constants;

namespace Csrs.FEModelModule.Views
{
    public partial class AddModelView : BaseView, IAddModel
    {
        public AddModelView()
        {
            InitializeComponent();
            // Each new view starts with an empty name and an unchecked box.
            ModelName.Text = string.Empty;
            chkHatchCoaming.IsChecked = false;
        }

        [Dependency("AddModelViewModel")]
        public IViewModel ViewModel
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

        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {

        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Each typed chunk must be letters, digits, spaces, dots, underscores or hyphens; marking
        /// the event handled drops it, so typing "a/" keeps "a" and rejects "/".
        /// </summary>
        private void CsrsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[a-z A-Z 0-9._-]+$");
            e.Handled = !regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Treats DataContext as AddModelViewModel; IsHatchStructure mirrors the checked state.
        /// </summary>
        private void chkHatchCoaming_Click_1(object sender, RoutedEventArgs e)
        {
            Csrs.FEModelModule.ViewModel.AddModelViewModel m_AddModelViewModel = this.DataContext as Csrs.FEModelModule.ViewModel.AddModelViewModel;
            if (chkHatchCoaming.IsChecked.Value == true)
            {
                m_AddModelViewModel.IsHatchStructure = true;
            }
            else
            {
                m_AddModelViewModel.IsHatchStructure = false;
            }
        }

        private void ModelName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Above 25 characters the note box moves down, e.g. 26 characters give a top margin of
            // 50 and 25 give 0.
            if (ModelName.Text.Length > 25)
            {
                grbNote.Margin = new Thickness(150, 50, 5, 5);
            }
            else
            {
                grbNote.Margin = new Thickness(150, 0, 5, 5);
            }
        }
    }
}
