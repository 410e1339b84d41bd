// Stand-in for the platform's entity type filter: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class EntityTypeInfo
    {
        public string EntityTypeName { get; set; }
        public string ExtensionTypeName { get; set; }
    }
}
