/*
 * Code-behind for the properties panel, which holds five data grids: Properties1, Properties2,
 * dgPlate, dgCorrosion and gbProperties. Loading focuses gbProperties and sizes the PMA grid from
 * the window's height. Each grid's focus handler clears the selection in the other four, so at
 * most the focused grid shows a selection. Tab in the plate grid moves straight into editing the
 * first cell of the corrosion grid. Column header labels are rewritten as numbers when the
 * application's string-to-numeric conversion accepts their text.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Csrs.Common.Base;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Csrs.CustomControls;

namespace Csrs.BasicDataModule.Views
{
    // The shell's application (025's App derives from it); "App" alone names 022's App namespace here.
    using App = Csrs.Common.Base.CsrsApplication;

    /// <summary>
    /// Interaction logic for PropertiesView.xaml
    /// </summary>
    public partial class PropertiesView : BaseView
    {
        public PropertiesView()
        {
            InitializeComponent();
        }
        
        #region OriginalCode
        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            gbProperties.Focus();

            // For example, a window 560 high gives a MaxHeight of 200. When MinHeight is larger,
            // WPF lets MinHeight win, so the PMA grid never drops below 130 even in a short
            // window.
            grdPMA.MaxHeight = propertiesWindow.ActualHeight / 2.8;
            grdPMA.MinHeight = 130;
        }

        /// <summary>
        /// Get the focus on Corrosion margin grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgPlate_KeyDown(Object sender, KeyEventArgs e)
        {
            // On Tab, makes the first corrosion record and its first cell active and selected,
            // then starts editing that cell. Nothing happens when the corrosion grid has no
            // records.
            if (e.Key == Key.Tab)
            {
                if (dgCorrosion.Records != null && dgCorrosion.Records.Count > 0)
                {
                    Cell cell;
                    dgCorrosion.Records[0].IsActive = true;
                    dgCorrosion.Records[0].IsSelected = true;
                    // The record and its first cell are flagged active and selected, and are also
                    // assigned to ActiveRecord and ActiveCell, so the grid treats them as current.
                    dgCorrosion.ActiveRecord = dgCorrosion.Records[0];
                    cell = ((DataRecord)dgCorrosion.ActiveRecord).Cells[0];
                    cell.IsSelected = true;
                    cell.IsActive = true;
                    dgCorrosion.ActiveCell = cell;
                    if (CellValuePresenter.FromCell(cell) != null)
                    {
                        // StartEditMode is queued on the dispatcher instead of called at once, so
                        // it runs after the current key event and the activation above have been
                        // processed.
                        this.Dispatcher.BeginInvoke(new Action(() => CellValuePresenter.FromCell(cell).Editor.StartEditMode()));
                    }
                }
            }
        }
        #endregion


        //Clear all selected cells inside the data grid
        #region Event to Clear all data grid selection
        private void Properties1_GotFocus_1(object sender, RoutedEventArgs e)
        {
            // GotFocus bubbles, so this also fires when any cell inside Properties1 takes focus;
            // every grid except Properties1 is cleared.
            Properties2.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            dgCorrosion.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            dgPlate.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            gbProperties.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }

        private void Properties2_GotFocus(object sender, RoutedEventArgs e)
        {
            Properties1.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            dgCorrosion.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            dgPlate.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            gbProperties.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }

        /// <summary>
        /// Leaves dgPlate uncleared, so it pairs with the plate dimensions grid the way the other
        /// handlers pair with the grid they are named after.
        /// </summary>
        private void Attached_Plate_Dimensions_GotFocus(object sender, RoutedEventArgs e)
        {
            Properties1.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            Properties2.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            dgCorrosion.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            gbProperties.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }

        private void dgCorrosion_GotFocus(object sender, RoutedEventArgs e)
        {
            Properties1.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            Properties2.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            dgPlate.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            gbProperties.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }

        private void gbProperties_GotFocus(object sender, RoutedEventArgs e)
        {
            Properties1.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            Properties2.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            dgPlate.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            dgCorrosion.ExecuteCommand(DataPresenterCommands.ClearAllSelected);

        }
        #endregion
        #region New DataPresenterPanel Header

        /// <summary>
        /// Runs for each header label as it loads. Null content is treated as an empty string
        /// before conversion.
        /// </summary>
        private void MyLabelPresenter_Loaded(object sender, RoutedEventArgs e)
        {

            var labelPresenter = sender as LabelPresenter;
            string strContent = null;

            if (labelPresenter.Content != null)
            {
                strContent = labelPresenter.Content.ToString();
            }
            else
            {
                strContent = string.Empty;
            }
            object numericValue = null;
            // The application's ConvertStringToNumeric decides whether the text counts as numeric;
            // on success the label's content becomes the returned object, and otherwise the
            // original content stays.
            bool isConvertedtoNumeric = ((App)Application.Current).ConvertStringToNumeric(strContent, out numericValue);
            if (isConvertedtoNumeric)
            {
                labelPresenter.Content = numericValue;
            }
        }

        #endregion     
    }
}
