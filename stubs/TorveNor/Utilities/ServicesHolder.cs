// Stand-in for the platform framework's service registry: not the maker's code. It keeps one
// instance a contract for the process.
using System;
using System.Collections.Generic;

namespace TorveNor.Utilities
{
    public static partial class ServicesHolder
    {
        private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static void RegisterService<T>(T instance)
        {
            lock (services)
                services[typeof(T)] = instance;
        }

        public static T GetService<T>()
        {
            lock (services)
                return services.TryGetValue(typeof(T), out object instance) ? (T)instance : default(T);
        }
    }
}
