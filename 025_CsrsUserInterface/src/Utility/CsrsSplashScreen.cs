using System;
using System.Windows;

namespace Csrs.UserInterface.Utility
{
    /// <summary>
    ///  Class defining a Splash Screen.
    /// </summary>
    public static class CsrsSplashScreen
    {
        #region Members

        /// <summary>
        ///  Splash Screen.
        /// </summary>
        private static SplashScreen m_Spash = null;
        #endregion
        static CsrsSplashScreen()
        {
            // The image path is relative, and it is loaded once the first time the class is used.
            m_Spash = new SplashScreen("../Csrs.Images/CSR-H_Stage2.jpg");
        }

        #region Methods
        /// <summary>
        /// Show Splash method.
        /// </summary>
        public static void ShowSplash()
        {
            // The first argument, false, means the splash does not close by itself, so CloseSplash
            // must be called. The second, true, keeps it topmost.
            m_Spash.Show(false, true);
        }
        
        /// <summary>
        /// Close Splash method.
        /// </summary>
        public static void CloseSplash()
        {
            // Fades out over 5 ms, so it closes almost at once.
            m_Spash.Close(TimeSpan.FromMilliseconds(5));
        }
        #endregion
    }
}
