// Stand-in for the platform framework's GroupIdentifier: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Groups
{
    public partial class GroupIdentifier
    {
    }
}
