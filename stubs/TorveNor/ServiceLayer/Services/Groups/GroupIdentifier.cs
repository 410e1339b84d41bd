// Stand-in for the platform's group name and ID: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Groups
{
    public partial class GroupIdentifier
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
