using System.Windows;
using Csrs.Common.Interfaces;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Grid helpers of the FE model views.
    /// </summary>
    public static class CsrsXamGridHelper
    {
        /// <summary>
        /// Hands the request (e.g. "SelectRowBasedonGroupTree") to the view model behind the grid,
        /// which selects the rows in its CallFromView.
        /// </summary>
        public static void SelectRecordinGrid(FrameworkElement grid, object args)
        {
            IViewModel viewModel = grid.DataContext as IViewModel;
            if (viewModel != null)
            {
                viewModel.CallFromView(args);
            }
        }
    }
}
