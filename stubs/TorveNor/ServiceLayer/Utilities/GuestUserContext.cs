// Stand-in for the platform framework's GuestUserContext: not the maker's code.
namespace TorveNor.ServiceLayer.Utilities
{
    public partial class GuestUserContext : AbstractUserContext
    {
    }
}
