/*
 * Progress bar contract: SetIndeterminateProgress and SetProgress take the work as a delegate plus
 * optional cancel and follow-up actions, and the generic overload returns the work's result. Other
 * members set the percentage, message and loop count. The SetProgressForPatran members take only a
 * message, one of them adding a NoProgress switch.
 */
using System;

namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// Interface for the progress bar
    /// </summary>
    public interface IProgressbar
    {
        void SetIndeterminateProgress(Action doWork, Action doCancel = null, Action continueWith = null, string progressMsg = "");

        TResult SetIndeterminateProgress<TResult>(Func<TResult> doWork, Action doCancel = null, Action continueWith = null);

        void SetProgress(Action doWork, Action doCancel = null, Action continueWith = null);

        void SetProgressPercentage(double progressValue);

        void SetProgressMessage(string message);

        void SetMaxLoop(int loop);

        void SetProgressForPatran(string message);

        void SetProgressForPatran_Batchrerun(string message);

        void SetProgressForPatranAtIdle(string message);

        void CloseProgressForPatran();

        void SetProgressForPatran(string message, bool NoProgress);
    }
}
