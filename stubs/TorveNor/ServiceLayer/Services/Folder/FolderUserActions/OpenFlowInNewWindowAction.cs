// Stand-in for the platform framework's OpenFlowInNewWindowAction: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder.FolderUserActions
{
    public partial class OpenFlowInNewWindowAction
    {
    }
}
