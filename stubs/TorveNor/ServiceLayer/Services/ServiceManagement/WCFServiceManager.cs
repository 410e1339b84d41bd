// Stand-in for the platform framework's WCF service manager: not the maker's code. RegisterService
// opens a ServiceHost for the given instance on the given endpoints (BasicHttp, WSHttp with
// security None, NetTcp, net.pipe) under the given name; UnRegisterService closes it by that name.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace TorveNor.ServiceLayer.Services.ServiceManagement
{
    public partial class WCFServiceManager
    {
        private static readonly WCFServiceManager instance = new WCFServiceManager();
        private readonly Dictionary<string, ServiceHost> hosts = new Dictionary<string, ServiceHost>();

        public static WCFServiceManager GetInstance() { return instance; }

        public void RegisterService(string serviceName, object serviceInstance, System.Type contract, EndPointDefinition[] endPoints, bool singleInstance)
        {
            var host = singleInstance ? new ServiceHost(serviceInstance) : new ServiceHost(serviceInstance.GetType());
            if (singleInstance)
                host.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.Single;
            foreach (EndPointDefinition endPoint in endPoints)
                host.AddServiceEndpoint(contract, GetBinding(endPoint), endPoint.GetUrl(serviceName));
            host.Open();
            lock (hosts)
                hosts[serviceName] = host;
        }

        public void UnRegisterService(string serviceName)
        {
            ServiceHost host;
            lock (hosts)
            {
                if (!hosts.TryGetValue(serviceName, out host))
                    throw new InvalidOperationException("service '" + serviceName + "' is not registered");
                hosts.Remove(serviceName);
            }
            host.Close();
        }

        private static Binding GetBinding(EndPointDefinition endPoint)
        {
            if (endPoint is WSHTTPEndPointDefinition)
                return new WSHttpBinding(SecurityMode.None);
            if (endPoint is NetTcpEndPointDefinition)
                return new NetTcpBinding();
            if (endPoint is NetNamedEndPointDefinition)
                return new NetNamedPipeBinding();
            return new BasicHttpBinding();
        }
    }
}
