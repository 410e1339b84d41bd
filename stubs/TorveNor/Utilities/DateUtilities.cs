// Stand-in for the platform framework's DateUtilities: not the maker's code.
namespace TorveNor.Utilities
{
    public partial class DateUtilities
    {
    }
}
