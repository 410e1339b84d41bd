// Stand-in for the platform framework's read stream: not the maker's code. Reads the values of one
// stored object by key; a missing key reads as the default given (or the type's default).
using System;
using Newtonsoft.Json.Linq;

namespace TorveNor.Design.ConfigurationStorage
{
    public partial class ReadStream
    {
        private readonly JObject data;

        internal ReadStream(JObject data)
        {
            this.data = data;
        }

        public bool ContainsValue(string key)
        {
            return data.Property(key) != null;
        }

        public T GetValue<T>(string key)
        {
            return GetValue(key, default(T));
        }

        public T GetValue<T>(string key, T defaultValue)
        {
            object value = GetValue(key, typeof(T));
            return value == null ? defaultValue : (T)value;
        }

        public object GetValue(string key, Type type)
        {
            return ContainsValue(key) ? ObjectGraphSerializer.FromToken(data[key], type) : null;
        }
    }
}
