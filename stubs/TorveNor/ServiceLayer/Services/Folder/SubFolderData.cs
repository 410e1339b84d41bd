// Stand-in for the platform's subfolder search entry: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class SubFolderData
    {
        public string FolderId { get; set; }
        public string FolderDisplayName { get; set; }
    }
}
