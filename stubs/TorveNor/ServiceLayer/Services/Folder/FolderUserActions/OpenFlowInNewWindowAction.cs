// Stand-in for the platform's open-a-flow-in-a-new-window action: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder.FolderUserActions
{
    public partial class OpenFlowInNewWindowAction : TorveNor.ServiceLayer.Actions.BaseActionType
    {
        public string FlowId { get; set; }
    }
}
