// Stand-in for the platform's category node of a property grid: not the maker's code.
namespace TorveNor.Design.Properties
{
    public partial class ContextCategoryNode : ContextNode
    {

    }
}
