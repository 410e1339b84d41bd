// Stand-in for the platform framework's GroupSearchReturn: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Groups
{
    public partial class GroupSearchReturn
    {
    }
}
