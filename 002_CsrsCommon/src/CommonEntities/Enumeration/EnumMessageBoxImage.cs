namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    ///  Specifies the icon that is displayed on the message box.
    /// </summary>
    public enum EnumMessageBoxImage
    {
        /// <summary>
        ///  No symbol appears on the message box.
        /// </summary>
        None = 0,

        /// <summary>
        ///  Error message is displayed.
        /// </summary>
        Hand = 16,

        /// <summary>
        /// Error message is displayed.
        /// </summary>
        Stop = 16,

        /// <summary>
        ///  Error message is displayed.
        /// </summary>
        Error = 16,

        /// <summary>
        ///  Asterisk message is displayed.
        /// </summary>
        Asterisk = 64,

        /// <summary>
        ///  Question message is displayed.
        /// </summary>
        Question = 32,

        /// <summary>
        ///  Warning message is displayed.
        /// </summary>
        Warning = 48,

        /// <summary>
        ///  Exclamation message is displayed.
        /// </summary>
        Exclamation = 48,

        /// <summary>
        ///  Information message is displayed.
        /// </summary>
        Information = 64
    }
}
