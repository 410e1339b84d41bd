// Stand-in for the platform framework's DataUtilities: not the maker's code.
namespace TorveNor.Utilities.Data
{
    public partial class DataUtilities
    {
    }
}
