// Stand-in for the platform's root node of a property grid: not the maker's code.
namespace TorveNor.Design.Properties
{
    public partial class ContextRootNode : ContextNode
    {

    }
}
