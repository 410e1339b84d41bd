// Stand-in for the Windows service manager as the parts reach it through
// System.ServiceProcess.ServiceController, whose Mono build throws NotImplementedException on
// Linux: not Mono's or Microsoft's code. It is compiled as source into the parts that use it and
// wins over Mono's type there (warning CS0436); ServiceControllerStatus and TimeoutException stay
// Mono's. The services are listed in ServiceManager.xml beside the program (or in the file the
// app setting "ServiceManager.Settings" names), one element each:
//   <service name="ServiceHostManager" displayName="Service Host Manager" command="mono PlatformServer.exe" readyPort="18850" />
// Start runs the command with /bin/sh in the settings file's folder, its output going to
// NAME.log there, and writes its process id to NAME.pid there; the service is Running while that
// process lives and, when readyPort is given, once that port of 127.0.0.1 accepts connections
// (StartPending before); Stop sends it SIGTERM. Every process using the same settings file sees the same
// services.
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;

namespace System.ServiceProcess
{
    public partial class ServiceController
    {
        private readonly string command;
        private readonly int? readyPort;

        public ServiceController(string name)
        {
            XElement service = Services().FirstOrDefault(s => (string)s.Attribute("name") == name || (string)s.Attribute("displayName") == name);
            ServiceName = service == null ? name : (string)service.Attribute("name");
            command = service == null ? null : (string)service.Attribute("command");
            readyPort = service == null ? null : (int?)service.Attribute("readyPort");
        }

        public string ServiceName { get; private set; }

        public static ServiceController[] GetServices()
        {
            return Services().Select(s => new ServiceController((string)s.Attribute("name"))).ToArray();
        }

        public ServiceControllerStatus Status
        {
            get
            {
                if (command == null)
                    throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '.'.");
                string pidFile = StatePath(".pid");
                if (!File.Exists(pidFile))
                    return ServiceControllerStatus.Stopped;
                string stat = "/proc/" + File.ReadAllText(pidFile).Trim() + "/stat";
                try
                {
                    // a process that ended but was not yet reaped by its parent shows state Z
                    if (File.ReadAllText(stat).Contains(") Z "))
                        return ServiceControllerStatus.Stopped;
                }
                catch (IOException)
                {
                    return ServiceControllerStatus.Stopped;
                }
                try
                {
                    if (readyPort != null)
                        using (var client = new TcpClient())
                            client.Connect(IPAddress.Loopback, readyPort.Value);
                    return ServiceControllerStatus.Running;
                }
                catch (SocketException)
                {
                    return ServiceControllerStatus.StartPending;
                }
            }
        }

        /// <summary>Status is read afresh on every call, so there is nothing to refresh.</summary>
        public void Refresh()
        {
        }

        public void Start()
        {
            if (Status != ServiceControllerStatus.Stopped)
                throw new InvalidOperationException("An instance of the service " + ServiceName + " is already running.");
            var info = new ProcessStartInfo("/bin/sh", "-c \"exec " + command.Replace("\"", "\\\"") + " >> '" + ServiceName + ".log' 2>&1 < /dev/null\"")
            {
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(SettingsPath)
            };
            using (Process process = Process.Start(info))
                File.WriteAllText(StatePath(".pid"), process.Id.ToString());
        }

        public void Stop()
        {
            if (Status != ServiceControllerStatus.Running)
                throw new InvalidOperationException("Cannot stop service " + ServiceName + ": it is not started.");
            using (Process kill = Process.Start("kill", File.ReadAllText(StatePath(".pid")).Trim()))
                kill.WaitForExit();
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            var watch = Stopwatch.StartNew();
            while (Status != desiredStatus)
            {
                if (watch.Elapsed > timeout)
                    throw new TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(250);
            }
        }

        private static string SettingsPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ServiceManager.Settings"] ?? "ServiceManager.xml"); }
        }

        private static XElement[] Services()
        {
            return File.Exists(SettingsPath) ? XDocument.Load(SettingsPath).Root.Elements("service").ToArray() : new XElement[0];
        }

        private string StatePath(string extension)
        {
            return Path.Combine(Path.GetDirectoryName(SettingsPath), ServiceName + extension);
        }
    }
}
