// Stand-in for the platform's property node of a property grid: not the maker's code.
namespace TorveNor.Design.Properties
{
    public partial class ContextPropertyNode : ContextNode
    {
        public string TypeName { get; set; }
    }
}
