// Stand-in for the platform's group search result: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Groups
{
    public partial class GroupSearchReturn
    {
        public GroupIdentifier[] GroupIdentifiers { get; set; } = new GroupIdentifier[0];
    }
}
