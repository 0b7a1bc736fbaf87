namespace Csrs.Common.Logging
{
    /// <summary>
    /// Socket trace of the messages the transceiver sends.
    /// </summary>
    internal static class LogMessage
    {
        /// <summary>
        /// Hands the message to the socket trace, which writes it when EnableSocketTrace is true.
        /// </summary>
        public static void Send(string message)
        {
            CsrsFrameworkHelper.SocketTrace(message);
        }
    }
}
