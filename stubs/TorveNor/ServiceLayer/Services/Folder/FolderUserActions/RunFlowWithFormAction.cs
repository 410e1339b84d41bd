// Stand-in for the platform's run-a-flow-with-its-form action: not the maker's code.
using TorveNor.Design.Flow.Service.Execution;
namespace TorveNor.ServiceLayer.Services.Folder.FolderUserActions
{
    public partial class RunFlowWithFormAction : TorveNor.ServiceLayer.Actions.BaseActionType
    {
        public RunFlowWithFormInstruction Intruction { get; set; }
    }
}
