// Stand-in for the platform's outcome path of a form or flow with the data it gives: not the maker's code.
namespace TorveNor.Design.Flow.Mapping
{
    public partial class OutcomeScenarioData
    {
        public string OutcomePath { get; set; }
        public DataDescription[] OutputData { get; set; } = new DataDescription[0];
        public string ScenarioName { get; set; }
    }
}
