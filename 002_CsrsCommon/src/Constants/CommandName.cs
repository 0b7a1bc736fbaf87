namespace Csrs.Common.Constants
{
    /// <summary>
    /// CommandName
    /// </summary>
    public class CommandName
    {
        /// <summary>
        /// The left and right region command
        /// </summary>
        public const string LeftAndRightRegionCommand = "LeftAndRightRegionCommand";
        /// <summary>
        /// Command keys for creating and opening a ship project. They match their constant names.
        /// </summary>
        public const string CreateShipProject = "CreateShipProject";
        public const string OpenShipProject = "OpenShipProject";
    }
}
