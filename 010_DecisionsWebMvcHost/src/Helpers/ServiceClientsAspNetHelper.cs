/*
 * Configures the static ServiceClientFactory for the current web request. It resolves an instance
 * name from the signed-in principal, the query string or the session, and puts the factory in
 * per-instance mode with that name. The first time the factory is not yet initialized, it points
 * it at a local ServiceFetcher URL. That URL uses a port and virtual directory read from server
 * configuration and cached in static fields shared by all requests. Reset clears the factory and
 * its instance name but leaves those cached values.
 */
using System;
using System.Web;
using Decisions.Web.Mvc.Host.Areas.DesignerWeb.Controllers;
using TorveNor;
using TorveNor.ServiceLayer.Services.ServiceManagement;
using Decisions.Web.Mvc.Host.Helpers;
using Decisions.Web.Security;
using Decisions.Web.Security.ServerConfiguration;

namespace Decisions.Web.Mvc.Host.Helpers
{
    public static class ServiceClientsAspNetHelper
    {
        private static Log log = new Log(typeof(ServiceClientsAspNetHelper));

        public static void Setup()
        {
            Setup(GetCurrentInstanceName());
        }

        /// <summary>
        /// Resolution order: the DecisionsIdentity's InstanceName for a DecisionsPrincipal; else
        /// the "InstanceName" query value, which is also stored in the session; else the session
        /// value; else null.
        /// </summary>
        public static string GetCurrentInstanceName()
        {
            if (HttpContext.Current != null && HttpContext.Current.User != null && HttpContext.Current.User is DecisionsPrincipal)
            {
                var identity = (DecisionsIdentity)((DecisionsPrincipal)HttpContext.Current.User).Identity;
                return identity.InstanceName;
            }
            else
            {
                if (HttpContext.Current != null)
                {
                    string instanceName = HttpContext.Current.Request.QueryString["InstanceName"];
                    if (!string.IsNullOrEmpty(instanceName))
                    {
                        // Storing the name in the session lets later requests without the query
                        // parameter still find the instance.
                        if (HttpContext.Current.Session != null)
                            HttpContext.Current.Session["InstanceName"] = instanceName;
                        return instanceName;
                    }
                    else if (HttpContext.Current != null && HttpContext.Current.Session != null &&
                        !string.IsNullOrEmpty(HttpContext.Current.Session["InstanceName"] as string))
                    {
                        instanceName = HttpContext.Current.Session["InstanceName"] as string;
                        return instanceName;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing without a current HTTP request. A null or empty name falls back to
        /// "Decisions.CONTROLINSTANCE".
        /// </summary>
        public static void Setup(string instanceName)
        {
            if (HttpContext.Current == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(instanceName))
            {
                instanceName = "Decisions.CONTROLINSTANCE";
            }
            ServiceClientFactory.Mode = FactoryMode.ByInstance;
            // The instance name must be set before the fetcher URL is built, because the URL
            // includes ServiceClientFactory.InstanceName.
            ServiceClientFactory.InstanceName = instanceName;
            if (ServiceClientFactory.Initialized == false)
            {
                string address;
                var currentURL = HttpContext.Current.Request.Url;

                BindingType binding;
                
                //set shm locator
                string shmHost = "localhost";
                const string shmScheme = "http";

                // Chooses the URL and binding by scheme. A scheme other than http or https throws
                // NotSupportedException.
                if (shmScheme == "http")
                {
                    address = GetHttpFetcherURL(shmHost);
                    binding = BindingType.http;
                }
                else if (shmScheme == "https")
                {
                    address = GetHttpsFetcherURL(shmHost);
                    binding = BindingType.https;
                }
                else
                    throw new NotSupportedException("not supported scheme " + shmScheme);

                ServiceClientFactory.Setup(address, binding);
                ServiceClientFactory.GetInstance();
            }
        }

        private static int? httpPort;
        /// <summary>
        /// Read lazily from server configuration and cached. If no port is configured, every read
        /// throws.
        /// </summary>
        public static int HttpPort
        {
            get
            {
                if (!httpPort.HasValue)
                {
                    httpPort = ServerConfigurationClient.GetServerConfiguration().HttpEndpointPort;
                }
                if (!httpPort.HasValue)
                    throw new Exception("There is no SHM Http Port specified in configuration.");
                return httpPort.Value;
            }
        }

        private static int? httpsPort;
        public static int HttpsPort
        {
            get
            {
                if (!httpsPort.HasValue)
                {
                    httpsPort = ServerConfigurationClient.GetServerConfiguration().HttpsEndpointPort;
                }
                if (!httpsPort.HasValue)
                    throw new Exception("There is no SHM Https Port specified in configuration.");
                return httpsPort.Value;
            }
        }

        private static string virtualDirectory;
        /// <summary>
        /// A null cache triggers a configuration read. A null or empty result is replaced with
        /// "decisions" and cached, so the read happens only once.
        /// </summary>
        public static string VirtualDirectory
        {
            get
            {
                if (virtualDirectory == null)
                {
                    virtualDirectory = ServerConfigurationClient.GetServerConfiguration().VirtualDirectory;
                }
                if (string.IsNullOrEmpty(virtualDirectory))
                    virtualDirectory = "decisions";
                return virtualDirectory;
            }
        }

        public static string GetHttpFetcherURL(string host)
        {
            return string.Format("http://{0}:{1}/{3}/{2}/ServiceFetcher", host, HttpPort, ServiceClientFactory.InstanceName, VirtualDirectory);
        }

        public static string GetHttpsFetcherURL(string host)
        {
            return string.Format("https://{0}:{1}/{3}/{2}/ServiceFetcher", host, HttpsPort, ServiceClientFactory.InstanceName, VirtualDirectory);
        }

        internal static void Reset()
        {
            ServiceClientFactory.Reset();
            ServiceClientFactory.Mode = FactoryMode.ByInstance;
            ServiceClientFactory.InstanceName = null;
        }
    }
}
