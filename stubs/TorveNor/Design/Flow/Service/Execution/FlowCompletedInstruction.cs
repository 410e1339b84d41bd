// Stand-in for the platform's instruction that a flow has ended, with its results: not the maker's code.
using TorveNor.ServiceLayer.Services.ContextData;
namespace TorveNor.Design.Flow.Service.Execution
{
    public partial class FlowCompletedInstruction : FlowExecutionStateInstruction
    {
        public DataPair[] ResultData { get; set; }
    }
}
