using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.Stage2Constants;
using Csrs.Stage2.Common.ViewInterfaces;

namespace TORNENO.SocketServices
{
    /// <summary>
    /// The program's link to Patran: a socket server on 127.0.0.1 that Patran connects to, with a
    /// Transceiver on the connection. Commands go out as transceiver notices; Patran's notices
    /// come back as MessageReceived, or as ErrorDetected when they carry an error code.
    /// </summary>
    public class PatranSocketServices : ISocketServices
    {
        #region Fields

        // Patran reports an error as "ERROR|<code>"; handlers receive the code.
        private const string ErrorPrefix = IPCMessagesConstants.PatranERRORMessage + "|";
        private const int PollTime = 50;

        private readonly object sendLock = new object();
        private Transceiver transceiver;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The port comes from the PatranPort setting.
        /// </summary>
        public PatranSocketServices()
        {
            PortNumber = Convert.ToInt32(ConfigurationManager.AppSettings["PatranPort"]);
        }

        #endregion Constructors

        #region Properties

        public bool IsPatranConnected { get; set; }

        public int PortNumber { get; set; }

        #endregion Properties

        #region Events

        public event EventHandler<MessageEventArgs> ErrorDetected;

        public event EventHandler<MessageEventArgs> MessageReceived;

        #endregion Events

        #region Methods

        /// <summary>
        /// Listens on 127.0.0.1:PortNumber until Patran connects or the timeout passes, then
        /// listens to Patran on the transceiver's thread.
        /// </summary>
        public bool Attach(int timeout = 6000)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, PortNumber);
            listener.Start();
            try
            {
                for (int waited = 0; !listener.Pending(); waited += PollTime)
                {
                    if (waited >= timeout)
                    {
                        return false;
                    }
                    Thread.Sleep(PollTime);
                }
                transceiver = new Transceiver(listener.AcceptSocket());
                transceiver.MessageReceived += OnTransceiverMessage;
                transceiver.StartListening();
                IsPatranConnected = true;
                return true;
            }
            finally
            {
                // Only the one connection is taken.
                listener.Stop();
            }
        }

        /// <summary>
        /// Sends a command line to Patran. Without a link the command is dropped, as the
        /// transceiver drops notices; a failed send ends the link and raises ErrorDetected.
        /// </summary>
        public void SendCommand(string command)
        {
            lock (sendLock)
            {
                try
                {
                    transceiver?.Notify(command);
                }
                catch (Exception ex)
                {
                    IsPatranConnected = false;
                    ErrorDetected?.Invoke(this, new MessageEventArgs(ex.Message));
                }
            }
        }

        /// <summary>
        /// Sends the shutdown message; Patran closes its end and the transceiver closes the socket.
        /// </summary>
        public void Shutdown(SocketShutdown option)
        {
            lock (sendLock)
            {
                IsPatranConnected = false;
                transceiver?.Shutdown(option);
            }
        }

        private void OnTransceiverMessage(object sender, MessageEventArgs e)
        {
            if (e.Message.StartsWith(ErrorPrefix))
            {
                ErrorDetected?.Invoke(this, new MessageEventArgs(e.Message.Substring(ErrorPrefix.Length)));
            }
            else
            {
                MessageReceived?.Invoke(this, e);
            }
        }

        #endregion Methods
    }
}
