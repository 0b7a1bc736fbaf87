using System;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Csrs.Common.Logging;
using Csrs.Stage2.Common;

namespace TORNENO.SocketServices
{
    /// <summary>
    /// Handles network communications for the Socket Services server.
    /// </summary>
    public class Transceiver
    {
        #region Fields

        // Note: Any messages delimited by '#' are commands with special meaning.
        private const string ShutdownPrefix = "#SHUTDOWN";
        private const string EventPrefix = "^";
        private const int DelayTime = 100;

        private byte[] theReceiveBuffer;
        private Socket theSocket;       
        private Thread theThread;
        private bool shouldStop;
        private bool isActive;

        #endregion Fields

        #region Events

        /// <summary>
        /// Raised when an event message is received from the client.
        /// </summary>
        public event EventHandler<MessageEventArgs> MessageReceived;

        #endregion Events

        #region Constructors

        /// <summary>
        /// Do not use.
        /// Only satisfies Unity Dependency Injection.
        /// </summary>
        public Transceiver()
        {
        }

        /// <summary>
        /// Handle socket communication.
        /// </summary>
        /// <param name="socket">The connected socket.</param>
        /// <param name="receiveBufferLength">The buffer size.</param>
        public Transceiver(Socket socket, int receiveBufferLength = 16384)
        {
            this.theSocket = socket;
            this.theReceiveBuffer = new byte[receiveBufferLength];
            // Only this constructor marks the link active. With the default constructor, Notify
            // and Shutdown do nothing.
            isActive = true;
        }

        #endregion Constructors

        #region Methods

        ~Transceiver()
        {            
        }

        /// <summary>
        /// Send a notification message. This message type, using transceivers,
        /// is distinct from the anonymous notifications implemented with broadcasting.
        /// </summary>
        /// <param name="message">The notification text.</param>
        public void Notify(string message)
        {
            // After Listen exits, isActive is false and notices are dropped without error.
            if (isActive)
            {
                // Events arrive as messages that begin with the special character '^'.
                // A '#' prefix is reserved for internal system use.
                this.Send(EventPrefix + message);
            }
        }

        /// <summary>
        /// Initiate shutdown of both read and write operations.        
        /// </summary>
        public void Shutdown(SocketShutdown shutDownOption = SocketShutdown.Both)
        {
            // Return quickly if, somehow, more than one thread attempts shutdown.
            if (isActive && !shouldStop)
            {
                // The flag is set once the message is sent: set before, the listener took a
                // message arriving meanwhile as its cue to close the socket under the send. It
                // makes any further Shutdown call return without sending again.
                this.Send(ShutdownPrefix);
                shouldStop = true;
            }
        }

        /// <summary>
        /// Receive data from the socket as an ASCII string.
        /// </summary>
        /// <returns>The received text.</returns>
        private string ReceiveString()
        {
            int byteCount = this.Receive();
            // The ASCII decoder turns bytes above 127 into '?'.
            return Encoding.ASCII.GetString(theReceiveBuffer, 0, byteCount);
        }

        /// <summary>
        /// Round up the number of timeouts based on 
        /// the number of milliseconds for each timeout.
        /// </summary>
        /// <param name="timeout">Total milliseconds to wait.</param>
        /// <returns>Total number of timeouts.</returns>
        private int TimeoutCount(int timeout)
        {
            // Rounds up to whole delays. For example, 250 ms gives (250 + 99) / 100 = 3, 200 ms
            // gives 2, and 0 ms gives 0.
            return ((timeout + DelayTime) - 1) / DelayTime;
        }

        /// <summary>
        /// Send a message if the socket is connected.
        /// </summary>
        /// <param name="message">The message text.</param>
        private void Send(string message)
        {   
            // With no connection, nothing is sent and no exception is raised.
            if (theSocket.Connected)
            {
                LogMessage.Send(message);
                var count = theSocket.Send(Encoding.ASCII.GetBytes(message));
                if (count == -1 || count != message.Length)
                {
                    throw new Exception("Send failed");
                }
            }
        }

        /// <summary>
        /// Receive data into the buffer.
        /// </summary>
        /// <returns>The number of bytes received in the buffer.</returns>
        private int Receive()
        {
            if (!theSocket.Connected)
            {
                // A zero count becomes an empty string, which Listen ignores.
                return 0;
            }                

            if (!theSocket.Connected)
            {
                throw new Exception("Socket disconnected");
            }

            int size = theReceiveBuffer.Length;
            // A single receive returns at most the buffer length, 16384 bytes by default.
            int count = theSocket.Receive(theReceiveBuffer, size, SocketFlags.None);
            if (count == -1)
            {
                throw new Exception("Receive failure");
            }
            // Shutdown may cause receive failure with zero bytes.
            // This happens when Receive blocks while the socket is terminating.
            if (count == 0 && !shouldStop)
            {                
                throw new Exception("Socket failure");
            }
            return count;
        }

        /// <summary>
        /// Raise the MessageReceived event for a message.
        /// </summary>
        /// <param name="message">The message text.</param>
        private void OnMessageReceived(string message)
        {
            if (isActive)
            {
                // The local copy keeps the handler from becoming null between the check and the
                // call if a subscriber detaches.
                EventHandler<MessageEventArgs> handler = MessageReceived;
                if (handler != null)
                {
                    MessageEventArgs args = new MessageEventArgs(message);
                    handler(this, args);
                }
            }
        }

        /// <summary>
        /// Establish a separate thread to listen for client communications.
        /// </summary>
        public void StartListening()
        {
            this.theThread = new Thread(new ThreadStart(Listen));
            this.theThread.Start();
        }

        /// <summary>
        /// Listen for incoming messages in a different thread.
        /// Handle each message in turn as it arrives.
        /// </summary>
        private void Listen()
        {
            while (!this.shouldStop)
            {
                try
                {
                    string message = this.ReceiveString();
                    // The flag is checked again after the blocking receive, because Shutdown may
                    // set it while Receive waits; a message that arrives during shutdown is
                    // dropped. An empty string, from a zero-byte read, is skipped.
                    if (!shouldStop && !String.IsNullOrEmpty(message))
                    {
                        // Messages sent back to back may arrive in one read: each from its '^' or '#' on.
                        foreach (string part in Regex.Split(message, "(?=\\" + EventPrefix + "|" + ShutdownPrefix + ")"))
                            if (part.Length > 0) this.ProcessMessage(part);
                    }
                }
                catch (Exception)
                {
                    // Connections may drop when the user quits inadvertently.
                    // If so, just exit cleanly.
                    break;
                }
            }

            // Error messages occur when the socket is still sending messages, so close gracefully.
            isActive = false;
            // Both directions are shut down before the handle is released.
            // A link the client reset is no longer connected and is only closed: the throw, on
            // this thread, would end the program.
            try
            {
                this.theSocket.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
            this.theSocket.Close();
        }

        /// <summary>
        /// Process a message received from the client.
        /// </summary>
        /// <param name="message">
        /// The message may have special meaning to the server.
        /// ^ - This message is intended to be sent to the client as an anonymous event notification.
        /// </param>
        private void ProcessMessage(string message)
        {
            // Only an exact match stops the listener; "#SHUTDOWN" followed by other text reaches
            // the throw below and also ends the link.
            if (message == ShutdownPrefix)
            {
                this.shouldStop = true;
                return;
            }

            // Events are messages delegated downstream - message with a '^' prefix.
            // Extract the delegate message and pass it as a message sent as an event.
            if (message.StartsWith(EventPrefix))
            {
                // Only the one-character prefix is removed: "^ready" gives "ready", and "^" alone
                // gives an empty string.
                this.OnMessageReceived(message.Substring(1));
                return;
            }

            // The throw is caught in Listen, so any unrecognized message ends the loop and closes
            // the socket.
            throw new Exception("Unrecognized message received");
        }

        #endregion Methods
    }
}
