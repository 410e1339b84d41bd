// Stand-in for the platform framework's named-pipe endpoint definition: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ServiceManagement
{
    public partial class NetNamedEndPointDefinition : EndPointDefinition
    {
        public NetNamedEndPointDefinition(string host) : base(host, 0) { }

        public override string GetUrl(string serviceName)
        {
            return string.Format("net.pipe://{0}/{1}", Host, serviceName);
        }
    }
}
