// Stand-in for the platform framework's FolderSearchType: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public enum FolderSearchType
    {
        ParentFolderOnly,
        Starting,
        StartingFromSelectedFolder
    }
}
