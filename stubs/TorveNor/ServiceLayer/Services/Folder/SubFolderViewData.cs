// Stand-in for the platform's subfolder entry of a folder view: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class SubFolderViewData
    {
        public string FolderId { get; set; }
        public string FolderDisplayName { get; set; }
        public bool HasSubFolders { get; set; }
        public SubMenuBehavior SubMenuBehavior { get; set; }
        public string SubMenuGroupName { get; set; }
    }
}
