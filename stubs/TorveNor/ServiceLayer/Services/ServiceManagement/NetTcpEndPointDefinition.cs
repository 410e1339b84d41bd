// Stand-in for the platform framework's NetTcp endpoint definition: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ServiceManagement
{
    public partial class NetTcpEndPointDefinition : EndPointDefinition
    {
        public NetTcpEndPointDefinition(string host, int port) : base(host, port) { }

        public override string GetUrl(string serviceName)
        {
            return string.Format("net.tcp://{0}:{1}/{2}", Host, Port, serviceName);
        }
    }
}
