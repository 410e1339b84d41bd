// Stand-in for the platform framework's BasicHttp endpoint definition: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ServiceManagement
{
    public partial class BasicHTTPEndPointDefinition : EndPointDefinition
    {
        public BasicHTTPEndPointDefinition(string host, int port) : base(host, port) { }
    }
}
