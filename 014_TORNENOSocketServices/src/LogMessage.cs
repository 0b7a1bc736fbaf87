using System;
using System.Configuration;

namespace Csrs.Common.Logging
{
    /// <summary>
    /// Socket trace of the messages the transceiver sends.
    /// </summary>
    internal static class LogMessage
    {
        /// <summary>
        /// Appends the message to the socket trace when the EnableSocketTrace setting is true.
        /// </summary>
        public static void Send(string message)
        {
            if ("true".Equals(ConfigurationManager.AppSettings["EnableSocketTrace"], StringComparison.OrdinalIgnoreCase))
            {
                CsrsFrameworkHelper.SocketTrace(message);
            }
        }
    }
}
