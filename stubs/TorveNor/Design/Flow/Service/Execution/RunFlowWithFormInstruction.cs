// Stand-in for the platform's instruction to run a flow with its first form: not the maker's code.
namespace TorveNor.Design.Flow.Service.Execution
{
    public partial class RunFlowWithFormInstruction : BaseFormInSessionInstruction
    {

    }
}
