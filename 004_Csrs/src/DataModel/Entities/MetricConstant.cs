namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Labels of metric quantities shared by several registered properties.
    /// </summary>
    internal static class MetricConstant
    {
        /// <summary>
        /// Label of the draughts (metres).
        /// </summary>
        public const string DraughtLong = "Draught (m)";
    }
}
