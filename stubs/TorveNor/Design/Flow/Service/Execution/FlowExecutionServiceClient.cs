// Stand-in for the platform framework's FlowExecutionServiceClient: not the maker's code.
namespace TorveNor.Design.Flow.Service.Execution
{
    public partial class FlowExecutionServiceClient
    {
    }
}
