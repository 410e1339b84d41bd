// Stand-in for the platform's entity reference: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class EntityTypeAndId
    {
        public string EntityTypeName { get; set; }
        public string EntityId { get; set; }
    }
}
