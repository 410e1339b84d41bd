/*
 * Points the service client factory at a ServiceFetcher endpoint on localhost, once per request
 * from BeginRequest. The instance name comes from the signed-in Decisions principal, else the
 * InstanceName query value, else the control instance default. Mode and instance name are written
 * on every call. The fetcher address and binding are built only while the factory reports it is
 * not initialized. Ports and virtual directory are read from server configuration and kept in
 * static fields once a value is found.
 */
using System;
using System.Web;
using TorveNor;
using Decisions.Web.Security.ServerConfiguration;

namespace Decisions.Redirector.Models
{
    public static class ServiceClientsAspNetHelper
    {
        /// <summary>
        /// Null means not read yet; a null from configuration stays null, so the next read asks
        /// again.
        /// </summary>
        private static int? httpPort;
        private static int? httpsPort;
        private static string virtualDirectory;

        public static void Setup()
        {
            Setup(GetCurrentInstanceName());
        }

        public static string GetCurrentInstanceName()
        {
            // A signed-in principal's identity wins over the query string.
            if (HttpContext.Current != null && HttpContext.Current.User is Web.Security.DecisionsPrincipal)
            {
                var identity = (Web.Security.DecisionsIdentity)((Web.Security.DecisionsPrincipal)HttpContext.Current.User).Identity;
                return identity.InstanceName;
            }
            else
            {
                if (HttpContext.Current != null)
                {
                    string instanceName = HttpContext.Current.Request.QueryString["InstanceName"];
                    // An empty query value counts as absent, so null is returned.
                    if (!string.IsNullOrEmpty(instanceName)) return instanceName;
                }
            }
            return null;
        }

        public static void Setup(string instanceName)
        {
            string fetcherURl;
            if (HttpContext.Current == null) return;
            // Null or empty input falls back to the control instance.
            if (string.IsNullOrEmpty(instanceName)) instanceName = "Decisions.CONTROLINSTANCE";

            ServiceClientFactory.Mode = FactoryMode.ServiceFetcher;
            ServiceClientFactory.InstanceName = instanceName;
            TorveNor.ServiceLayer.Services.ServiceManagement.BindingType bindingType;
            // Later requests skip this block once the factory reports initialized, so the address
            // is built once per process.
            if (!(ServiceClientFactory.Initialized))
            {
                Uri currentUrl = HttpContext.Current.Request.Url;

                var host = "localhost";
                var scheme = "http";
                // Host and scheme are set just above to localhost and http, so this branch runs,
                // using HttpPort and the HTTP binding.
                if (scheme == "http")
                {
                    fetcherURl = GetHttpFetcherURL(host);
                    bindingType = TorveNor.ServiceLayer.Services.ServiceManagement.BindingType.HTTP;
                }
                else if (scheme == "https")
                {
                    fetcherURl = GetHttpsFetcherURL(host);
                    bindingType = TorveNor.ServiceLayer.Services.ServiceManagement.BindingType.HTTPSTransport;
                }
                else
                    throw new System.NotSupportedException("not supported scheme " + scheme);

                ServiceClientFactory.Setup(fetcherURl, bindingType);
                ServiceClientFactory.GetInstance();
           
            }
        }

        public static int HttpPort
        {
            get
            {
                if (!httpPort.HasValue)
                {
                    httpPort = ServerConfigurationClient.GetServerConfiguration().HttpEndpointPort;
                }
                // A missing port makes Setup throw during BeginRequest.
                if (!httpPort.HasValue) throw new Exception("There is no SHM Http Port specified in configuration.");
                return httpPort.Value;
            }
            
        }

        public static int HttpsPort
        {
            get
            {
                if (!httpsPort.HasValue)
                {
                    httpsPort = ServerConfigurationClient.GetServerConfiguration().HttpsEndpointPort;
                }
                if (!httpsPort.HasValue) throw new Exception("There is no SHM Https Port specified in configuration.");
                return httpsPort.Value;
            }           
        }

        public static string VirtualDirectory
        {
            get
            {
                if (virtualDirectory == null)
                {
                    virtualDirectory = ServerConfigurationClient.GetServerConfiguration().VirtualDirectory;
                }
                // A null or empty configured value becomes "decisions" and is cached, so
                // configuration is not read again.
                if (string.IsNullOrEmpty(virtualDirectory)) virtualDirectory = "decisions";
                return virtualDirectory;
            }
        }

        public static string GetHttpFetcherURL(string host)
        {
            return string.Format("http://{0}:{1}/{3}/{2}/ServiceFetcher", host, HttpPort, ServiceClientFactory.InstanceName, VirtualDirectory);
        }

        public static string GetHttpsFetcherURL(string host)
        {
            // Same layout as the HTTP address, with https and HttpsPort.
            return string.Format("https://{0}:{1}/{3}/{2}/ServiceFetcher", host, HttpsPort, ServiceClientFactory.InstanceName, VirtualDirectory);
        }
        
        //For unit/integration tests
        internal static void Reset()
        {
            // Cached ports and virtual directory are left as they are; only factory state and
            // instance name change.
            ServiceClientFactory.Reset();
            ServiceClientFactory.Mode = FactoryMode.ServiceFetcher;
            ServiceClientFactory.InstanceName = null;
        }

        private static Log log = new Log(typeof(ServiceClientsAspNetHelper));
    }
}
