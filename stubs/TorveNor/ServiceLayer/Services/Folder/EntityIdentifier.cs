// Stand-in for the platform's entity name and ID: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class EntityIdentifier
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
