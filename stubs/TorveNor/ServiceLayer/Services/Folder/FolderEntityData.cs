// Stand-in for the platform's picked-entity data of a browse-search action: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class FolderEntityData
    {
        /// <summary>The full name of the type to pick from; null for any type.</summary>
        public string PickEntityType { get; set; }
        public string PickEntityID { get; set; }
        public string PickEntityName { get; set; }
    }
}
