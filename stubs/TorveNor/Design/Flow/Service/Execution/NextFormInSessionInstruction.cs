// Stand-in for the platform's instruction to show the next form of a flow: not the maker's code.
namespace TorveNor.Design.Flow.Service.Execution
{
    public partial class NextFormInSessionInstruction : BaseFormInSessionInstruction
    {

    }
}
