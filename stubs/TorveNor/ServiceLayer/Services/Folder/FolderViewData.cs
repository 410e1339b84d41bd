// Stand-in for the platform framework's view data of a folder: not the maker's code.

namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class FolderViewData
    {
    }
}
