// Stand-in for the platform framework's ContextProviderNode: not the maker's code.
namespace TorveNor.Design.Properties
{
    public partial class ContextProviderNode
    {
    }
}
