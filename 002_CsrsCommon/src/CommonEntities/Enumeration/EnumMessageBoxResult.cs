namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Specifies which message box button is clicked by the user.
    /// </summary>
    public enum EnumMessageBoxResult
    {
        /// <summary>
        /// The message box return value is None.
        /// </summary>
        None,

        /// <summary>
        /// The message box return value is OK.
        /// </summary>
        OK = 1,

        /// <summary>
        /// The message box return value is Cancel.
        /// </summary>
        Cancel,

        /// <summary>
        /// The message box return value is Yes.
        /// </summary>
        Yes = 6,

        /// <summary>
        /// The message box return value is No.
        /// </summary>
        No
    }
}
