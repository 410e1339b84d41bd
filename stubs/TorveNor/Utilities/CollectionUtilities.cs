// Stand-in for the platform framework's collection helpers: not the maker's code.
using System.Collections.Generic;
using System.Linq;
namespace TorveNor.Utilities
{
    public static partial class CollectionUtilities
    {
        /// <summary>The items of all the lists, one after another.</summary>
        public static IEnumerable<T> ExpandLists<T>(this IEnumerable<T[]> lists)
        {
            return lists.SelectMany(list => list ?? new T[0]);
        }
    }
}
