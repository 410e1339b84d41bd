// Stand-in for the platform's list property node of a property grid: not the maker's code.
namespace TorveNor.Design.Properties
{
    public partial class ContextListPropertyNode : ContextPropertyNode
    {

    }
}
