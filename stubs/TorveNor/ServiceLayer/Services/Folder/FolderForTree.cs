// Stand-in for the platform's folder tree node: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class FolderForTree
    {
        public Folder Folder { get; set; }
        public bool HasSubFolders { get; set; }
    }
}
