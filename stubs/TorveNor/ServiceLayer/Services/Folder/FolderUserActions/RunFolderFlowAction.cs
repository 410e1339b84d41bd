// Stand-in for the platform's run-a-folder-flow action: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder.FolderUserActions
{
    public partial class RunFolderFlowAction : TorveNor.ServiceLayer.Actions.BaseActionType
    {
        public string FlowId { get; set; }
    }
}
