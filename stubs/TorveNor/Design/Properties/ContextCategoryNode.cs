// Stand-in for the platform framework's ContextCategoryNode: not the maker's code.
namespace TorveNor.Design.Properties
{
    public partial class ContextCategoryNode
    {
    }
}
