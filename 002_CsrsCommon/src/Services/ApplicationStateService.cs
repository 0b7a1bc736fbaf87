using System;
using Csrs.Common;
using System.Windows;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows.Controls;
using System.Collections.Concurrent;
using Csrs.Common.Undo;
namespace Csrs.Common.Services
{
    /// <summary>
    /// Process-wide static state with no locking; every caller sees and changes the same fields.
    /// </summary>
    public static class ApplicationStateService
    {
        public static ShipModeTypes ShipState;
        /// <summary>
        /// Null until some module assigns it; check for null before calling.
        /// </summary>
        public static Func<object, bool> UpdateErrorList;
        /// <summary>
        /// A single delegate slot; assigning replaces any earlier handler.
        /// </summary>
        public static Action<object> UpdateAppContext;
        public static bool IsModelImporting;
        /// <summary>
        /// Null until assigned, like the other delegate fields here.
        /// </summary>
        public static Action<object> DisableInValidModelFolder;

        /// <summary>
        /// True while a project file is read, so frames may be loaded ahead of their first use.
        /// </summary>
        public static bool IsFramePreloadEnabled { get; private set; }

        public static void CanPreloadFrames(bool canPreload)
        {
            IsFramePreloadEnabled = canPreload;
        }
    }
}
