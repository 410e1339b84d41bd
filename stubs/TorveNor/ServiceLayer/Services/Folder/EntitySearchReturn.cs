// Stand-in for the platform's entity search result: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class EntitySearchReturn
    {
        public EntityIdentifier[] EntityIdentifiers { get; set; }
    }
}
