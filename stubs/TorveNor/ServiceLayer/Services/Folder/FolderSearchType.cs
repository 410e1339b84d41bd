// Stand-in for the platform's kinds of folder search: not the maker's code. The CLI passes none,
// which searches every folder.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public enum FolderSearchType
    {
        AllFolders
    }
}
