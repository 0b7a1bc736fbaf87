using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms.Integration;
using Csrs.Stage2.Common.ViewInterfaces;

namespace TORNENO.SocketServices
{
    /// <summary>
    /// Starts Patran and raises PatranStarted once Patran has connected to the socket services.
    /// The program is the PatranPath setting, else patran.exe in the application folder; it is
    /// given the port as "-port N".
    /// </summary>
    public class PatranLauncher : IPatranLauncher
    {
        private readonly ISocketServices socketServices;

        public PatranLauncher(ISocketServices socketServices)
        {
            this.socketServices = socketServices;
        }

        public bool IsPatranLoaded { get; set; }

        public WindowsFormsHost PatranHost { get; set; }

        public int ProcessId { get; set; }

        public event EventHandler PatranStarted;

        /// <summary>
        /// Waits for the connection on a worker thread, so the caller is not held while Patran
        /// starts; Patran retries until the socket services listen.
        /// </summary>
        public void StartPatran()
        {
            string path = ConfigurationManager.AppSettings["PatranPath"]
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patran.exe");
            Task.Factory.StartNew(() =>
            {
                if (socketServices.Attach())
                {
                    IsPatranLoaded = true;
                    PatranStarted?.Invoke(this, EventArgs.Empty);
                }
            });
            Process patran = Process.Start(new ProcessStartInfo(path, "-port " + socketServices.PortNumber) { UseShellExecute = false });
            ProcessId = patran.Id;
        }
    }
}
