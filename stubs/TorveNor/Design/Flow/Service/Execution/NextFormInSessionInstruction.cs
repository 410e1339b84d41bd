// Stand-in for the platform framework's NextFormInSessionInstruction: not the maker's code.
namespace TorveNor.Design.Flow.Service.Execution
{
    public partial class NextFormInSessionInstruction
    {
    }
}
