using System;

namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// The forms under which the screens drive the progress bar: a message shown while work runs.
    /// </summary>
    public static class ProgressbarForms
    {
        /// <summary>The tank detection's names: work run while busy, and Patran's busy state ended.</summary>
        public static void SetIsBusy(this IProgressbar progressbar, Action doWork, Action doCancel, Action continueWith, string message)
        {
            progressbar.SetIndeterminateProgress(doWork, doCancel, continueWith, message);
        }

        public static void ClearBusy(this IProgressbar progressbar)
        {
            progressbar.CloseProgressForPatran();
        }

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

        /// <summary>The local model tank detection's names: the message shown, the work run while busy, the bar closed.</summary>
        public static void SetText(this IProgressbar progressbar, string message)
        {
            progressbar.SetProgressMessage(message);
        }

        public static void Execute(this IProgressbar progressbar, Action work)
        {
            progressbar.SetIndeterminateProgress(work);
        }

        public static void Close(this IProgressbar progressbar)
        {
            progressbar.CloseProgressForPatran();
        }
    }
}
