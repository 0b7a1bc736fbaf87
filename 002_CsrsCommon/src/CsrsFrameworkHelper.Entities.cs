namespace Csrs.Common
{
    /// <summary>
    /// The framework switches the data-model entities read when they stamp a change.
    /// </summary>
    public partial class CsrsFrameworkHelper
    {
        /// <summary>
        /// Set while stored models are loaded, so that the time stamps they carry are kept.
        /// </summary>
        public static bool TimeStampCheckDisabled { get; set; }

        /// <summary>
        /// True when a past time stamp given to a model is kept as it is instead of becoming the
        /// current time (see TimeStampCheckDisabled).
        /// </summary>
        public static bool DisableTSDateCheck()
        {
            return TimeStampCheckDisabled;
        }

        /// <summary>DisableTSDateCheck under the name the fine-mesh and panel opening models ask it by.</summary>
        public static bool IsInMaintenanceMode() => DisableTSDateCheck();

        /// <summary>
        /// True when the application's container is not there yet (before start-up, in tests).
        /// </summary>
        public static bool IsUnityContainerIsNull()
        {
            return !ServiceLocator.IsLocationProviderSet || UnityContainer == null;
        }

        /// <summary>
        /// The application's container, as the view-model side of the entities resolves it.
        /// </summary>
        public static IUnityContainer VM_UnityContainer
        {
            get { return UnityContainer; }
        }
    }
}
