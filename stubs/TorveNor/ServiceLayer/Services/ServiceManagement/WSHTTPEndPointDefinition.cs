// Stand-in for the platform framework's WSHttp endpoint definition: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ServiceManagement
{
    public partial class WSHTTPEndPointDefinition : EndPointDefinition
    {
        public WSHTTPEndPointDefinition(string host, int port) : base(host, port) { }

        public override string GetUrl(string serviceName)
        {
            return base.GetUrl(serviceName) + "/WSHTTP";
        }
    }
}
