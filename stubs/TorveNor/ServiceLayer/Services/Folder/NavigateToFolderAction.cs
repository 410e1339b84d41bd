// Stand-in for the platform's navigate-to-folder action: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class NavigateToFolderAction : TorveNor.ServiceLayer.Actions.BaseActionType
    {
        public string FolderId { get; set; }
    }
}
