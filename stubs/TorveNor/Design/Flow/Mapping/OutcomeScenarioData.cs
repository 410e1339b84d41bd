// Stand-in for the platform framework's OutcomeScenarioData: not the maker's code.
namespace TorveNor.Design.Flow.Mapping
{
    public partial class OutcomeScenarioData
    {
    }
}
