// Stand-in for the platform framework's write stream: not the maker's code. Collects the values
// an object writes, by key; a key written twice keeps the last value.
using System.Collections.Generic;

namespace TorveNor.Design.ConfigurationStorage
{
    public partial class WriteStream
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal IEnumerable<KeyValuePair<string, object>> Values { get { return values; } }

        public void Add(string key, object value)
        {
            values[key] = value;
        }
    }
}
