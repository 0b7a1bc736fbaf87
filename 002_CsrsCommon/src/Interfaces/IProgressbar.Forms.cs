using System;

namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// The forms under which the screens drive the progress bar: a message shown while work runs.
    /// </summary>
    public static class ProgressbarForms
    {
        public static void ShowProgressbar(this IProgressbar progressbar, string message)
        {
            progressbar.SetProgressMessage(message);
        }

        public static void ShowProgressBar(this IProgressbar progressbar, string message)
        {
            progressbar.SetProgressMessage(message);
        }

        /// <summary>Runs the work with the progress bar shown.</summary>
        public static void HideProgressbar(this IProgressbar progressbar, Action work)
        {
            progressbar.SetIndeterminateProgress(work);
        }

        public static void ProessValue(this IProgressbar progressbar, Action work, Action cancel, Action continueWith, string message)
        {
            progressbar.SetIndeterminateProgress(work, cancel, continueWith, message);
        }
    }
}
