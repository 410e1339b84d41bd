// Stand-in for the platform framework's ValidationIssue: not the maker's code.
namespace TorveNor
{
    public partial class ValidationIssue
    {
    }
}
