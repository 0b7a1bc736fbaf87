using System;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    /// <summary>
    /// The socket side's notices to the rest of the program, as the local load case screen
    /// reaches them (`using static SocketServices`): leaving that screen tells that its loads were
    /// added or removed.
    /// </summary>
    public static class SocketServices
    {
        public static SocketServiceNotices SocketService { get; } = new SocketServiceNotices();
    }

    public class SocketServiceNotices
    {
        /// <summary>Raised when a screen has added or removed load cases.</summary>
        public event EventHandler LoadsAddRemove;

        public void OnLoadsAddRemoveEvent() => LoadsAddRemove?.Invoke(this, System.EventArgs.Empty);
    }
}
