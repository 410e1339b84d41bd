// Stand-in for the platform framework's date helpers: not the maker's code.
namespace TorveNor.Utilities
{
    public static partial class DateUtilities
    {
        public static System.DateTime Now()
        {
            return System.DateTime.Now;
        }
    }
}
