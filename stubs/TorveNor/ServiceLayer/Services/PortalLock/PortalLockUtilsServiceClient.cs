// Stand-in for the platform framework's PortalLockUtilsServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.PortalLock
{
    public partial class PortalLockUtilsServiceClient
    {
    }
}
