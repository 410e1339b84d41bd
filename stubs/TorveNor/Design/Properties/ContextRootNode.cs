// Stand-in for the platform framework's ContextRootNode: not the maker's code.
namespace TorveNor.Design.Properties
{
    public partial class ContextRootNode
    {
    }
}
