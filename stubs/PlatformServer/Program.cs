// Stand-in for the platform server's own endpoints that the project's code calls directly: not
// the maker's code. It serves the server-configuration WCF service (read by
// Decisions.Web.Security's ServerConfigurationClient) over BasicHttp at the address in the
// setting "ServerConfigurationAddress", with the values of the settings named after
// ServerConfiguration's properties. Arguments "name=value" override its App.config settings. It
// runs until it is stopped.
using System;
using System.Collections.Generic;
using System.Configuration;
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
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
