// Stand-in for the platform framework's per-type registry: not the maker's code. Holds one object
// for each registered type.
using System;
using System.Collections.Generic;

namespace TorveNor
{
    public abstract partial class RegistrationBase<T>
    {
        private readonly Dictionary<Type, T> registrations = new Dictionary<Type, T>();

        public void RegisterObjectForType(Type type, T value)
        {
            registrations[type] = value;
        }

        /// <summary>The object registered for the type; default(T) when there is none.</summary>
        public T GetObjectForType(Type type)
        {
            T value;
            return registrations.TryGetValue(type, out value) ? value : default(T);
        }
    }
}
