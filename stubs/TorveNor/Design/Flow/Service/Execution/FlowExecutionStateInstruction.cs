// Stand-in for the platform's instruction of what a running flow needs next: not the maker's code.
namespace TorveNor.Design.Flow.Service.Execution
{
    public partial class FlowExecutionStateInstruction
    {
        public string FlowTrackingId { get; set; }
    }
}
