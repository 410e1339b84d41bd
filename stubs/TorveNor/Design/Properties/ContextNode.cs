// Stand-in for the platform framework's ContextNode: not the maker's code.
namespace TorveNor.Design.Properties
{
    public abstract partial class ContextNode
    {
    }
}
