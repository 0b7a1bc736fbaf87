namespace Csrs.Modeler.Constants
{
    /// <summary>
    /// Contains command constants
    /// </summary>
    internal class CommandArgsConstants
    {
        /// <summary>
        /// Represents the ExistingNodeCommand
        /// </summary>
        public const string ExistingNodeCommand = "ExistingNodeCommand";

        /// <summary>
        /// Represents the OffsetFrom
        /// </summary>
        public const string OffsetFrom = "OffsetFrom";

        /// <summary>
        /// Represents the args for Split command
        /// </summary>
        public const string SplitCommand = "SplitCommand";

        /// <summary>
        /// Represents the args for SplitSpline
        /// </summary>
        public const string SplitSpline = "SplitSpline";

        /// <summary>
        /// Represents the args for Intersection Command
        /// </summary>
        public const string IntersectionCommand = "IntersectionCommand";

        /// <summary>
        /// Represents the args for Connect Command
        /// </summary>
        public const string ConnectCommand = "ConnectCommand";

        /// <summary>
        /// Represents the args for Fillet Command
        /// </summary>
        public const string FilletCommand = "FilletCommand";

        /// <summary>
        /// Represents the None
        /// </summary>
        public const string None = "None";
    }
}
