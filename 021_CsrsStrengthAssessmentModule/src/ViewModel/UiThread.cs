using System;
using System.Windows;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// Runs a step of a view model on the UI thread (a Patran message arrives on the socket's
    /// thread): through the application's dispatcher, at once where no application runs.
    /// </summary>
    internal static class UiThread
    {
        public static void Run(Action step, bool later = false)
        {
            if (Application.Current == null)
                step();
            else
                Dispatch(step, later);
        }

        // Apart, so that the dispatcher is only named where an application runs.
        private static void Dispatch(Action step, bool later)
        {
            if (later)
                Application.Current.Dispatcher.BeginInvoke(step);
            else
                Application.Current.Dispatcher.Invoke(step);
        }
    }
}
