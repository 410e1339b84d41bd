/*
 * Builds http and https ServiceFetcher URLs for a host from ports in the server configuration and
 * the service client instance name. Each port is looked up on first read and kept in a static
 * field afterwards.
 */
using TorveNor;
using Decisions.Web.Security.ServerConfiguration;
using System;

namespace Decisions.Web.MVC.Host.Controllers {
    static class ServiceFetcherConfig {
        private static Log log = new Log(typeof(ServiceFetcherConfig));
        private static int? httpPort = null;
        private static int? httpsPort = null;

        public static int HttpPort {
            get {
                // A missing port stays null, so every read queries the configuration again and
                // then throws.
                if (!httpPort.HasValue) {
                    httpPort = ServerConfigurationClient.GetServerConfiguration().HttpEndpointPort;
                }
                if (!httpPort.HasValue) throw new Exception("There is no SHM Http Port specified in configuration.");
                return httpPort.Value;
            }
        }

        public static int HttpsPort {
            get {
                if (!httpsPort.HasValue) {
                    httpsPort = ServerConfigurationClient.GetServerConfiguration().HttpsEndpointPort;
                }
                if (!httpsPort.HasValue) throw new Exception("There is no SHM Https Port specified in configuration.");
                return httpsPort.Value;
            }
        }

        public static string GetHttpFetcherURL(string host) {
            return string.Format("http://{0}:{1}/Decisions/{2}/ServiceFetcher", host, HttpPort, TorveNor.ServiceClientFactory.InstanceName);
        }

        public static string GetHttpsFetcherURL(string host) {
            return string.Format("https://{0}:{1}/Decisions/{2}/ServiceFetcher", host, HttpsPort, TorveNor.ServiceClientFactory.InstanceName);
        }
    }
}
