// Stand-in for the platform framework's WCF endpoint definition: not the maker's code. It names
// where WCFServiceManager hosts a service: a host, a port and the address built from them.
namespace TorveNor.ServiceLayer.Services.ServiceManagement
{
    public abstract partial class EndPointDefinition
    {
        protected EndPointDefinition(string host, int port)
        {
            Host = host;
            Port = port;
        }

        public string Host { get; private set; }
        public int Port { get; private set; }

        public virtual string GetUrl(string serviceName)
        {
            return string.Format("http://{0}:{1}/{2}", Host, Port, serviceName);
        }
    }
}
