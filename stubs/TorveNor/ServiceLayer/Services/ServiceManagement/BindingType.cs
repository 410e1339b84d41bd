// Stand-in for the platform framework's binding kinds: not the maker's code. Both spellings that
// the parts use are here.
namespace TorveNor.ServiceLayer.Services.ServiceManagement
{
    public enum BindingType
    {
        HTTP,
        HTTPSTransport,
        NetTcp,
        NetNamedPipe,
        http = HTTP,
        https = HTTPSTransport
    }
}
