// Stand-in for the platform framework's flow outcome description: not the maker's code. The CLI
// only sends empty lists of them.
namespace TorveNor.Design.Flow.Mapping
{
    public partial class OutcomeScenarioData
    {
    }
}
