using Csrs.Common.Base;

namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// The name under which a view asks its view model to act (BaseViewModel.CallFromView).
    /// </summary>
    public static class ViewModelForms
    {
        public static void ExecuteAction(this IViewModel viewModel, object args)
        {
            (viewModel as BaseViewModel)?.CallFromView(args);
        }
    }
}
