// Stand-in for the platform framework's TypeUtilities: not the maker's code.
namespace TorveNor.Utilities
{
    public partial class TypeUtilities
    {
    }
}
