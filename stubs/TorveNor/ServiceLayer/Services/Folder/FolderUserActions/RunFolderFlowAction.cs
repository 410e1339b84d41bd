// Stand-in for the platform framework's RunFolderFlowAction: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder.FolderUserActions
{
    public partial class RunFolderFlowAction
    {
    }
}
