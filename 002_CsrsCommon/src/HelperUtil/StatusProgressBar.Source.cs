namespace Csrs.Common.HelperUtil
{
    public partial class StatusProgressBar
    {
        /// <summary>
        /// Name of the task whose progress is shown; sent as the message of each update.
        /// </summary>
        public string ProgressSource { get; set; }
    }
}
