using System;
using System.Net.Sockets;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    /// <summary>
    /// Socket interface.
    /// </summary>
    public interface ISocketServices
    {
        /// <summary>
        /// Patran status.
        /// </summary>
        Boolean IsPatranConnected { get; set; }

        /// <summary>
        /// Port number
        /// </summary>
        int PortNumber { get; set; }

        /// <summary>
        /// Error event 
        /// </summary>
        event EventHandler<MessageEventArgs> ErrorDetected;

        /// <summary>
        /// Message event.
        /// </summary>
        event EventHandler<MessageEventArgs> MessageReceived;

        /// <summary>
        /// Establishes connection.
        /// </summary>
        /// <param name="timeout">Attach thread timeout</param>
        /// <returns>True if connection established successfully </returns>
        Boolean Attach(int timeout = 6000);

        /// <summary>
        /// Send commnad.
        /// </summary>
        /// <param name="command"></param>
        void SendCommand(string command);

        ///Shut down the socket connection
        void Shutdown(SocketShutdown option);
    }
}
