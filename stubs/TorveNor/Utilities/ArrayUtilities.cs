// Stand-in for the platform framework's array helpers: not the maker's code.
using System.Collections.Generic;
using System.Linq;

namespace TorveNor.Utilities
{
    public static partial class ArrayUtilities
    {
        /// <summary>Two nulls are equal; otherwise both must hold the same items in the same order.</summary>
        public static bool AreEqual<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            if (first == null || second == null)
                return first == null && second == null;
            return first.SequenceEqual(second);
        }
    }
}
