// Stand-in for the platform's snapshot node of a property grid: a node with its value, issues and children: not the maker's code.
using TorveNor.ServiceLayer.Services.ContextData;
namespace TorveNor.Design.Properties
{
    public partial class ContextProviderNode
    {
        public ContextNode Node { get; set; }
        public DataPair Value { get; set; }
        public ValidationIssue[] ValidationIssues { get; set; } = new ValidationIssue[0];
        public DataPair[] EditorConfigurationValues { get; set; } = new DataPair[0];
        public ContextProviderNode[] Children { get; set; } = new ContextProviderNode[0];
    }
}
