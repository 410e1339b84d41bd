// Stand-in for the platform framework's SuggestNextFormInSessionInstruction: not the maker's code.
namespace TorveNor.Design.Flow.Service.Execution
{
    public partial class SuggestNextFormInSessionInstruction
    {
    }
}
