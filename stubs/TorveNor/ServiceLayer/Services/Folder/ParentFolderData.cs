// Stand-in for the platform's parent entry of a folder view: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class ParentFolderData
    {
        public string FolderId { get; set; }
        public string FolderName { get; set; }
    }
}
