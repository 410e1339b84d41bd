// Stand-in for the flow designer's toolbox entry: not the maker's code. A step's label, the
// toolbox category path it sits under and the id its factory creates it by.
namespace TorveNor.Design.Flow
{
    public partial class FlowStepToolboxInformation
    {
        public FlowStepToolboxInformation(string name, string[] nodes, string stepId)
        {
            Name = name;
            Nodes = nodes;
            StepId = stepId;
        }

        public string Name { get; private set; }

        public string[] Nodes { get; private set; }

        public string StepId { get; private set; }
    }
}
