using System;
using System.Windows.Forms.Integration;



namespace Csrs.Stage2.Common.ViewInterfaces
{
    /// <summary>
    /// Launching Patran process from application
    /// </summary>
    public interface IPatranLauncher
    {
        /// <summary>
        /// Start the patran process.
        /// </summary>
        void StartPatran();
        /// <summary>
        /// Gets/Sets the Patran process loaded status.
        /// </summary>
        Boolean IsPatranLoaded { get; set; }

        /// <summary>
        /// Property to host the patran model in viewtree.
        /// </summary>
        WindowsFormsHost PatranHost
        {
            // Holds the Windows Forms host control that embeds the launched processor inside the
            // WPF view tree.
            get;
            set;
        }

        /// <summary>
        ///  to hold the patran process id
        /// </summary>
        int ProcessId
        {
            // Process id of the launched processor, kept so that later code can find that same
            // process.
            get;
            set;
        }

        /// <summary>
        /// Raised when the processor has been loaded, so listeners can act on it instead of polling
        /// IsPatranLoaded.
        /// </summary>
        event EventHandler PatranStarted;
    }
}
