namespace Csrs.Common.Constants
{
    /// <summary>
    /// ControlName
    /// </summary>
    public class ControlName
    {
        /// <summary>
        /// The x am outlook bar control name
        /// </summary>
        public const string XamOutlookBarControlName = "xamOutlookBarCtl";
    }
}
