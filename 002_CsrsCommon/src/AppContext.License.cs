namespace Csrs.Common
{
    public partial class AppContext
    {
        /// <summary>
        /// Same as Current.
        /// </summary>
        public static AppContext Instance
        {
            get { return Current; }
        }

        /// <summary>
        /// Result of the licence check at start; -1 means the licence was refused, and it stays -1
        /// until VerifyLicense answers (a missing Licensing.dll leaves it refused). It belongs to
        /// the process, so Reset keeps it.
        /// </summary>
        public int LicenseStatus
        {
            get { return m_licenseStatus; }
            set { m_licenseStatus = value; }
        }

        private static int m_licenseStatus = -1;
    }
}
