// Stand-in for the platform framework's ContextListPropertyNode: not the maker's code.
namespace TorveNor.Design.Properties
{
    public partial class ContextListPropertyNode
    {
    }
}
