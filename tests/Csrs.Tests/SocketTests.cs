using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.SocketServices;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// The socket link to Patran (ISocketServices over Transceiver) on loopback, against the
    /// Patran stand-in started by the launcher, or against a raw socket playing Patran.
    /// </summary>
    public class SocketTests
    {
        private const int Wait = 15000;

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// What PatranLauncher.StartPatran does (the launcher itself needs WPF's forms host to
        /// load): listen for Patran on a worker thread and start it with the port.
        /// </summary>
        internal static (PatranSocketServices, Process) StartPatran()
        {
            // Each Patran starts a fresh command log: a command left from an earlier run is not
            // taken for one this run sends.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patran-commands.log"));
            var socket = new PatranSocketServices { PortNumber = FreePort() };
            var attached = new Thread(() => socket.Attach(Wait));
            attached.Start();
            Process patran = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patran.exe"), "-port " + socket.PortNumber) { UseShellExecute = false });
            Assert.True(attached.Join(Wait) && socket.IsPatranRunning(), "Patran did not connect");
            return (socket, patran);
        }

        private static string SendAndWaitReply(ISocketServices socket, string command)
        {
            string reply = null;
            var received = new ManualResetEventSlim();
            socket.MessageReceived += (s, e) => { reply = e.Message; received.Set(); };
            socket.SendMessage(command);
            Assert.True(received.Wait(Wait), "no reply to " + command);
            return reply;
        }

        [Fact]
        public void CommandGetsReplyEventAndShutdownEndsPatran()
        {
            var (socket, patran) = StartPatran();

            Assert.Equal("Model_XYZ_Bounds|0|100|-20|20|0|30|", SendAndWaitReply(socket, "csrs_model.get_model_bounds|"));
            socket.Send("csrs_group.post|0001-Tank1|0002-Tank2");
            Assert.Equal("csrs_panels|Constructed|", SendAndWaitReply(socket, "csrs_panels.construct|"));
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patran-commands.log");
            Assert.Contains("csrs_group.post|0001-Tank1|0002-Tank2", File.ReadAllText(log));

            socket.Shutdown(SocketShutdown.Both);
            Assert.False(socket.IsPatranRunning());
            Assert.True(patran.WaitForExit(Wait), "Patran did not close on #SHUTDOWN");
        }

        [Fact]
        public void ExitCommandQuitsPatranAsOnApplicationExit()
        {
            var (socket, patran) = StartPatran();

            socket.SendDataToPatran("csrs_patran.exit|");

            Assert.True(patran.WaitForExit(Wait), "Patran did not quit");
            // The link is gone: later commands are dropped without an exception.
            socket.SendCommand("csrs_model.get_model_bounds|");
        }

        [Fact]
        public void AttachWithoutPatranTimesOutAndCommandsAreDropped()
        {
            var socket = new PatranSocketServices { PortNumber = FreePort() };
            socket.SendCommand("csrs_model.get_model_bounds|");

            var clock = Stopwatch.StartNew();
            Assert.False(socket.Attach(300));
            Assert.InRange(clock.ElapsedMilliseconds, 300, 5000);
            Assert.False(socket.IsPatranRunning());
        }

        /// <summary>The socket services attached to a raw socket playing Patran.</summary>
        private static (PatranSocketServices, Socket) AttachRawPeer()
        {
            var socket = new PatranSocketServices { PortNumber = FreePort() };
            var client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            var attach = new Thread(() => socket.Attach(Wait));
            attach.Start();
            for (int i = 0; i < 100 && !client.Connected; i++)
            {
                try { client.Connect(IPAddress.Loopback, socket.PortNumber); }
                catch (SocketException) { Thread.Sleep(50); }
            }
            Assert.True(attach.Join(Wait));
            return (socket, client);
        }

        [Fact]
        public void PatranErrorCodeRaisesErrorDetectedAndEventsRaiseMessageReceived()
        {
            var (socket, client) = AttachRawPeer();

            string error = null, message = null;
            var errorSeen = new ManualResetEventSlim();
            var messageSeen = new ManualResetEventSlim();
            socket.ErrorDetected += (s, e) => { error = e.Message; errorSeen.Set(); };
            socket.MessageReceived += (s, e) => { message = e.Message; messageSeen.Set(); };

            // Both in one read: each message is handled on its own.
            client.Send(Encoding.ASCII.GetBytes("^ERROR|PYA0002^csrs_lm_ebc|Constructed|"));
            Assert.True(errorSeen.Wait(Wait));
            Assert.True(messageSeen.Wait(Wait));
            Assert.Equal("PYA0002", error);
            Assert.Equal("csrs_lm_ebc|Constructed|", message);

            // A command goes out with the event prefix.
            socket.ExecuteCommand("csrs_lm_ebc.destruct|");
            var buffer = new byte[256];
            client.ReceiveTimeout = Wait;
            Assert.Equal("^csrs_lm_ebc.destruct|", Encoding.ASCII.GetString(buffer, 0, client.Receive(buffer)));

            // Shutdown sends #SHUTDOWN; the transceiver closes its end once the peer closes.
            socket.Shutdown(SocketShutdown.Both);
            Assert.Equal("#SHUTDOWN", Encoding.ASCII.GetString(buffer, 0, client.Receive(buffer)));
            client.Close();
        }

        /// <summary>
        /// Patran resetting the link (as on a crash) while the transceiver shuts down: the
        /// listener's own Shutdown of the dropped socket threw "not connected" on its thread,
        /// which nothing catches, ending the program.
        /// </summary>
        [Fact]
        public void PatranResettingTheLinkEndsTheListenerCleanly()
        {
            Exception unhandled = null;
            UnhandledExceptionEventHandler seen = (s, e) => unhandled = (Exception)e.ExceptionObject;
            AppDomain.CurrentDomain.UnhandledException += seen;
            try
            {
                var (socket, client) = AttachRawPeer();
                socket.Shutdown(SocketShutdown.Both);
                client.LingerState = new LingerOption(true, 0);
                client.Close();
                // The listener has ended by now (it is not joined from outside).
                Thread.Sleep(1000);
            }
            finally
            {
                AppDomain.CurrentDomain.UnhandledException -= seen;
            }
            Assert.Null(unhandled);
        }

        /// <summary>
        /// Shutdown while Patran's events arrive: Shutdown marked the link stopping before it
        /// sent, so the listener took the next event as its cue to close the socket under the
        /// send (ObjectDisposedException or "socket has been shut down").
        /// </summary>
        [Fact]
        public void ShutdownWhileEventsArriveSendsWithoutError()
        {
            var buffer = new byte[16384];
            for (int run = 0; run < 40; run++)
            {
                var (socket, client) = AttachRawPeer();
                // Fewer bytes than one read takes, so no event is cut in two; the link closing ends them.
                var events = new Thread(() =>
                {
                    try
                    {
                        for (int i = 0; i < 200; i++)
                            client.Send(Encoding.ASCII.GetBytes("^csrs_panels|Constructed|"));
                    }
                    catch (SocketException) { }
                });
                events.Start();
                Thread.Sleep(run % 3);
                socket.Shutdown(SocketShutdown.Both);
                Assert.True(events.Join(Wait));
                // Patran closes its end and reads until the transceiver has closed its own (or
                // reset it, closing with events unread).
                client.ReceiveTimeout = Wait;
                try
                {
                    client.Shutdown(SocketShutdown.Send);
                    while (client.Receive(buffer) > 0) { }
                }
                catch (SocketException) { }
                client.Close();
            }
        }
    }
}
