using System;
namespace Csrs.Common.Command
{
    /// <summary>
    /// This is a class contains all necessary information to generate a view.
    /// </summary>
    public class CommandArguments
    {
        /// <summary>
        /// All three properties start null, and nothing here checks that ViewUri and RegionName are
        /// set together.
        /// </summary>
        public CommandArguments()
        {
        }
        /// <summary>
        /// URI for view that need to be injected in region
        /// </summary>
        public Uri ViewUri { get; set; }
        /// <summary>
        /// Name of the region into which view should be injected
        /// </summary>
        public string RegionName { get; set; }
        /// <summary>
        /// Object that hold information about view
        /// </summary>
        public object Tag { get; set; }

        /// <summary>Adds an argument: a string names the region, a Uri the view.</summary>
        public void AddArgs(object arg)
        {
            if (arg is Uri) ViewUri = (Uri)arg; else RegionName = (string)arg;
        }
    }
}
