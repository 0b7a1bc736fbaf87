namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// The order of the basic data screens (their tabs), as a screen compares a navigation's target with itself.
    /// </summary>
    public static class BaseRuleTable
    {
        /// <summary>The place of a screen named by its view or view model (null for a screen of no tab).</summary>
        public static int? GetTabSequence(string viewOrViewModel)
        {
            return Helpers.NavigationViewHelper.GetViewOrderNumber(viewOrViewModel.EndsWith("ViewModel") ? viewOrViewModel.Substring(0, viewOrViewModel.Length - "Model".Length) : viewOrViewModel);
        }
    }
}
