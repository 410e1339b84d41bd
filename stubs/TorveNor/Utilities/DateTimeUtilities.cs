// Stand-in for the platform framework's DateTimeUtilities: not the maker's code.
namespace TorveNor.Utilities
{
    public static partial class DateTimeUtilities
    {
    }
}
