/*
 * Runs the service watcher under mono-service in a temporary folder of its own and checks its API,
 * its watchdog and its shutdown from outside the process. WatcherRun copies the binaries and
 * writes the watcher's ports and a service list whose one entry starts PlatformServer.exe. It then
 * launches the watcher and waits until the watched host has a pid file and the log shows the
 * checking state. Tests read state from files in that folder (the log, the lock file and the pid
 * file) and from /proc for liveness. Dispose aborts API clients, kills live processes, waits for
 * both to end and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using DecisionsServiceWatcher;
using TorveNor.ServiceLayer.Utilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ServiceWatcher.Tests
{
    /// <summary>
    /// The watcher started as the README starts it (mono-service) from a folder of its own, next to
    /// the stand-in service host it watches, on the test's ports. Dispose stops both.
    /// </summary>
    public sealed class WatcherRun : IDisposable
    {
        /// <summary>
        /// Unique per run, so the log and pid files belong to this run alone.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "watcher-" + Guid.NewGuid().ToString("N"));

        public WatcherRun(bool installed = true)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Folder);
            // Copied from the test output folder; File.Copy throws if one is absent.
            foreach (string file in new[] { "DecisionsServiceWatcher.exe", "TorveNor.dll", "Newtonsoft.Json.dll", "PlatformServer.exe", "Decisions.Web.Security.dll" })
                File.Copy(Path.Combine(bin, file), Path.Combine(Folder, file));
            // The socket port plus the HTTP and TCP API ports; Client uses the last two.
            File.WriteAllText(Path.Combine(Folder, "WatcherSettings.xml"),
                "<WatcherSettings><watcherSocketPort>18860</watcherSocketPort><HttpPort>18861</HttpPort><TcpPort>18862</TcpPort><HostName>127.0.0.1</HostName></WatcherSettings>");
            // Installed: one entry whose readyPort equals the watcher's socket port. Not
            // installed: an empty list, which drives the not-found path.
            File.WriteAllText(Path.Combine(Folder, "ServiceManager.xml"), installed
                ? "<services><service name='ServiceHostManager' displayName='Service Host Manager' command='mono PlatformServer.exe' readyPort='18860' /></services>"
                : "<services />");
            // Gives PlatformServer.exe the same socket port as the watcher.
            File.WriteAllText(Path.Combine(Folder, "PlatformServer.exe.config"),
                "<configuration><appSettings><add key='ServerConfigurationAddress' value='http://127.0.0.1:18863/decisions/ServiceConfiguration' />" +
                "<add key='WatcherSocketPort' value='18860' /></appSettings></configuration>");
            // -l names the lock file, which holds the watcher's pid that WatcherPid reads; -d
            // makes Folder the working folder, so the log lands there.
            Run("mono-service", "-l:" + Path.Combine(Folder, "watcher.lock") + " -d:" + Folder + " " + Path.Combine(Folder, "DecisionsServiceWatcher.exe"));
            if (installed)
                Until(() => ShmPid != null && Log.Contains("Watcher State : CheckingConnection"));
        }

        /// <summary>
        /// Empty before the log exists, so Contains checks simply stay false.
        /// </summary>
        public string Log { get { return Read("logfile.log") ?? ""; } }
        public string WatcherPid { get { return Read("watcher.lock"); } }
        public string ShmPid { get { return Read("ServiceHostManager.pid"); } }

        /// <summary>
        /// Reads /proc/&lt;pid&gt;/stat. A missing entry throws IOException and counts as dead, and
        /// a zombie, whose state Z follows the name's closing parenthesis, counts as dead too.
        /// </summary>
        public static bool Alive(string pid)
        {
            try { return !File.ReadAllText("/proc/" + pid + "/stat").Contains(") Z "); }
            catch (IOException) { return false; }
        }

        private readonly List<ICommunicationObject> clients = new List<ICommunicationObject>();

        /// <summary>A client of the watcher's API; the watcher's stop waits for open clients.</summary>
        public IServiceHostManagerWatcher Client(bool tcp)
        {
            IServiceHostManagerWatcher client = tcp
                ? ChannelFactory<IServiceHostManagerWatcher>.CreateChannel(new NetTcpBinding(), new EndpointAddress("net.tcp://127.0.0.1:18862/DecisionsServiceWatcherService"))
                : ChannelFactory<IServiceHostManagerWatcher>.CreateChannel(new BasicHttpBinding(), new EndpointAddress("http://127.0.0.1:18861/ServiceHostWatcher/DecisionsServiceWatcherService"));
            // Kept so CloseClients can end them before the watcher is stopped.
            clients.Add((ICommunicationObject)client);
            return client;
        }

        public void CloseClients()
        {
            foreach (ICommunicationObject client in clients)
                client.Abort();
            clients.Clear();
        }

        /// <summary>
        /// Waits for the process but ignores its exit code, so killing a pid that has already ended
        /// does not fail a test.
        /// </summary>
        public static void Run(string program, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
                process.WaitForExit();
        }

        /// <summary>
        /// Polls every 200 ms and fails the test once 40 seconds have passed with the condition
        /// still false.
        /// </summary>
        public static void Until(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(40), "timed out");
                Thread.Sleep(200);
            }
        }

        private string Read(string file)
        {
            // Trimmed contents, or null when the file is missing or cannot be read.
            try { return File.ReadAllText(Path.Combine(Folder, file)).Trim(); }
            catch (IOException) { return null; }
        }

        public void Dispose()
        {
            CloseClients();
            foreach (string pid in new[] { WatcherPid, ShmPid })
                if (pid != null && Alive(pid))
                    Run("kill", pid);
            // Rereads both pid files on each poll, and the folder is deleted only once neither
            // process is alive.
            Until(() => (WatcherPid == null || !Alive(WatcherPid)) && (ShmPid == null || !Alive(ShmPid)));
            Directory.Delete(Folder, true);
        }
    }

    public class ServiceWatcherTests
    {
        [Fact]
        public void StartsUnderMonoServiceAndStopClosesTheApi()
        {
            using (var run = new WatcherRun())
            {
                // The log records the settings path inside Folder, showing the watcher ran from
                // there.
                Assert.Contains("reading settings from '" + Path.Combine(run.Folder, "WatcherSettings.xml"), run.Log);
                Assert.True(run.Client(false).IsServiceRunning(null));
                // Clients are aborted first because the watcher's stop waits for open clients.
                run.CloseClients();
                string pid = run.WatcherPid;
                // A plain kill sends SIGTERM, which lets mono-service stop the service normally.
                WatcherRun.Run("kill", pid);
                WatcherRun.Until(() => !WatcherRun.Alive(pid));
                Assert.DoesNotContain("Error closing wcf service", run.Log);
                // After the stop nothing listens on the TCP API port, so the connection is
                // refused.
                Assert.Throws<SocketException>(() => new TcpClient().Connect("127.0.0.1", 18862));
            }
        }

        [Fact]
        public void WatchdogStartsTheKilledServiceHostAgain()
        {
            using (var run = new WatcherRun())
            {
                string first = run.ShmPid;
                // -9 ends the host outright, leaving the watchdog to notice the loss.
                WatcherRun.Run("kill", "-9 " + first);
                // Waits for a new pid file and a running answer over TCP.
                WatcherRun.Until(() => run.ShmPid != first && run.Client(true).IsServiceRunning(null));
                Assert.True(WatcherRun.Alive(run.ShmPid));
            }
        }

        [Fact]
        public void KeepsWatchingWhileTheServiceHostIsNotInstalled()
        {
            using (var run = new WatcherRun(installed: false))
            {
                // Three seconds after the not-found message the watcher is still alive, so a
                // missing service does not end it.
                WatcherRun.Until(() => run.Log.Contains("Service Host Manager was not found"));
                Thread.Sleep(3000);
                Assert.True(WatcherRun.Alive(run.WatcherPid));
            }
        }

        [Fact]
        public void ApiStopsTheServiceHostForGoodAndStartsItAgain()
        {
            using (var run = new WatcherRun())
            {
                IServiceHostManagerWatcher api = run.Client(false);
                var user = new PasswordCredentialsUserContext { UserID = "admin@example.com", Password = "admin" };
                // StartService on a running host faults with "is already running".
                Assert.Contains("is already running", Assert.ThrowsAny<FaultException>(() => api.StartService(null)).Message);

                // A stop through the API ends the host process, and it stays down: three seconds
                // later it is not running, and a second stop faults.
                api.StopService(user);
                Thread.Sleep(3000);
                Assert.False(run.Client(true).IsServiceRunning(user));
                Assert.False(WatcherRun.Alive(run.ShmPid));
                Assert.Contains("is already stopped", Assert.ThrowsAny<FaultException>(() => api.StopService(null)).Message);

                api.StartService(null);
                Assert.True(api.IsServiceRunning(null));
                // Looks only at the log after the last start message, so the checking state found
                // is the one after this restart, not after the first start.
                WatcherRun.Until(() => run.Log.Substring(run.Log.LastIndexOf("starting win32 service")).Contains("Watcher State : CheckingConnection"));
            }
        }
    }
}
