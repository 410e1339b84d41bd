// Stand-in for the platform server's own endpoints that the project's code calls directly: not
// the maker's code. It serves the server-configuration WCF service (read by
// Decisions.Web.Security's ServerConfigurationClient) over BasicHttp at the address in the
// setting "ServerConfigurationAddress", with the values of the settings named after
// ServerConfiguration's properties. It also stands in for the service host that
// 006_DecisionsServiceWatcher watches: when the setting "WatcherSocketPort" is given, it accepts
// the watcher's connections on that port of 127.0.0.1 and reads and drops its ping bytes. It runs
// until it is stopped. Arguments "name=value" override its App.config settings.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Decisions.Web.Security.ServerConfiguration;

namespace PlatformServer
{
    [ServiceContract(Name = "IServerConfigurationService")]
    public interface IServerConfigurationService
    {
        [OperationContract]
        ServerConfiguration GetConfiguration();
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ServerConfigurationService : IServerConfigurationService
    {
        public ServerConfiguration GetConfiguration()
        {
            var configuration = new ServerConfiguration();
            foreach (var property in typeof(ServerConfiguration).GetProperties())
            {
                string value = Program.Setting(property.Name);
                if (value != null)
                    property.SetValue(configuration, Convert.ChangeType(value, property.PropertyType, System.Globalization.CultureInfo.InvariantCulture));
            }
            return configuration;
        }
    }

    public static class Program
    {
        private static readonly Dictionary<string, string> overrides = new Dictionary<string, string>();

        public static string Setting(string name)
        {
            string value;
            return overrides.TryGetValue(name, out value) ? value : ConfigurationManager.AppSettings[name];
        }

        public static void Main(string[] args)
        {
            foreach (string arg in args)
                overrides[arg.Substring(0, arg.IndexOf('='))] = arg.Substring(arg.IndexOf('=') + 1);
            string address = Setting("ServerConfigurationAddress");
            using (var host = new ServiceHost(new ServerConfigurationService()))
            {
                host.AddServiceEndpoint(typeof(IServerConfigurationService), new BasicHttpBinding(), address);
                host.Open();
                Console.WriteLine("server configuration at " + address);
                string watcherSocketPort = Setting("WatcherSocketPort");
                if (watcherSocketPort != null)
                {
                    var listener = new TcpListener(IPAddress.Loopback, int.Parse(watcherSocketPort));
                    listener.Start();
                    new Thread(() => AcceptPings(listener)) { IsBackground = true }.Start();
                    Console.WriteLine("watcher pings at " + listener.LocalEndpoint);
                }
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private static void AcceptPings(TcpListener listener)
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() =>
                {
                    using (client)
                    {
                        var buffer = new byte[64];
                        try
                        {
                            while (client.GetStream().Read(buffer, 0, buffer.Length) > 0) { }
                        }
                        catch (System.IO.IOException) { }
                    }
                }) { IsBackground = true }.Start();
            }
        }
    }
}
