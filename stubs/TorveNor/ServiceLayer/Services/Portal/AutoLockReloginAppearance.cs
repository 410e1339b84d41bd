// Stand-in for the platform framework's AutoLockReloginAppearance: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Portal
{
    public partial class AutoLockReloginAppearance
    {
    }
}
