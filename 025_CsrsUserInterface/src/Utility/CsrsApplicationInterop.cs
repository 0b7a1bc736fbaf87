using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Csrs.UserInterface
{
    /// <summary>
    /// Windows interop used at start and exit: the COM message filter for calls into Office
    /// applications, and answering the close prompt of the pre/post-processor's window.
    /// </summary>
    internal static class CsrsApplicationInterop
    {
        private const int SERVERCALL_ISHANDLED = 0;
        private const int SERVERCALL_RETRYLATER = 2;
        private const int PENDINGMSG_WAITDEFPROCESS = 2;
        private const uint WM_COMMAND = 0x0111;
        private const int IDNO = 7;

        [ComImport, Guid("00000016-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IOleMessageFilter
        {
            [PreserveSig] int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo);
            [PreserveSig] int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType);
            [PreserveSig] int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType);
        }

        /// <summary>
        /// Retries calls an Office application rejects while it is busy, instead of failing them.
        /// </summary>
        private class OfficeMessageFilter : IOleMessageFilter
        {
            public int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo)
            {
                return SERVERCALL_ISHANDLED;
            }

            public int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType)
            {
                // Retry at once while the callee asks to retry later; cancel any other rejection.
                return dwRejectType == SERVERCALL_RETRYLATER ? 99 : -1;
            }

            public int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType)
            {
                return PENDINGMSG_WAITDEFPROCESS;
            }
        }

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("Ole32.dll")]
        private static extern int CoRegisterMessageFilter(IOleMessageFilter newFilter, out IOleMessageFilter oldFilter);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, IntPtr processId);

        [DllImport("user32.dll")]
        private static extern bool EnumThreadWindows(uint threadId, EnumWindowsProc callback, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindow(IntPtr hWnd, uint command);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Registers the message filter on the calling (UI) thread.
        /// </summary>
        public static void EnableOfficeAppMessageFilter()
        {
            IOleMessageFilter oldFilter;
            CoRegisterMessageFilter(new OfficeMessageFilter(), out oldFilter);
        }

        /// <summary>
        /// Answers "No" to every dialog box owned by the main window, so the window closes on the
        /// exit command without waiting for the user.
        /// </summary>
        public static bool DisablePowerPointClosePrompt(IntPtr mainWindow, IntPtr lParam)
        {
            if (mainWindow == IntPtr.Zero)
                return false;
            uint threadId = GetWindowThreadProcessId(mainWindow, IntPtr.Zero);
            return EnumThreadWindows(threadId, (hWnd, param) =>
            {
                var className = new StringBuilder(16);
                GetClassName(hWnd, className, className.Capacity);
                // GW_OWNER = 4; "#32770" is the dialog box class.
                if (className.ToString() == "#32770" && GetWindow(hWnd, 4) == mainWindow)
                    SendMessage(hWnd, WM_COMMAND, new IntPtr(IDNO), IntPtr.Zero);
                return true;
            }, lParam);
        }
    }
}
