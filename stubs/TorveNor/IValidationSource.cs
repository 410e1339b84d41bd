// Stand-in for the platform framework's validation source contract: not the maker's code.
namespace TorveNor
{
    public interface IValidationSource
    {
        ValidationIssue[] GetValidationIssues();
    }
}
