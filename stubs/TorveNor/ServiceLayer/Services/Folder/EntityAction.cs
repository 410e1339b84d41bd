// Stand-in for the platform's request to run an action on an entity: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class EntityAction
    {
        public string ActionUniqueName { get; set; }
        public string EntityId { get; set; }
        public string EntityTypeName { get; set; }
        public string EntityFolderId { get; set; }
    }
}
