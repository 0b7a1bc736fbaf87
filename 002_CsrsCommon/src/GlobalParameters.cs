namespace Csrs.Common
{
    /// <summary>
    /// Session-wide values of the screens.
    /// </summary>
    public sealed class GlobalParameters
    {
        private static readonly GlobalParameters m_instance = new GlobalParameters();

        private GlobalParameters()
        {
        }

        public static GlobalParameters Instance
        {
            get { return m_instance; }
        }

        /// <summary>
        /// The view last navigated to (its URI text).
        /// </summary>
        public string CurrentView { get; set; }

        /// <summary>
        /// When not 0, the error panel shows only errors with this code (or code 0).
        /// </summary>
        public int EntityErrorCode { get; set; }
    }
}
