// Stand-in for the platform framework's ContextPropertyNode: not the maker's code.
namespace TorveNor.Design.Properties
{
    public partial class ContextPropertyNode
    {
    }
}
