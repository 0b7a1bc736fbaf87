/*
 * Busy window contract: SetApplicationState takes the work, a message and optional cancel and
 * follow-up actions, with one overload adding maxTime1. The ShowWindow variants and CloseWindow
 * control the window itself.
 */
using System;

namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// Interface for the busy indicator window
    /// </summary>
    public interface IBusyIndicator
    {
        void SetApplicationState(Action doWork, string message, double maxTime1, Action doCancel = null, Action continueWith = null);

        void SetApplicationState(Action doWork, string message, Action doCancel = null, Action continueWith = null);

        void ShowWindow();

        void ShowWindow_rerun();

        void CloseWindow();
    }
}
