// Stand-in for the platform framework's data helpers: not the maker's code. GetValue reads a
// property or field of an object by name.
using System;
using System.Reflection;

namespace TorveNor.Utilities.Data
{
    public static partial class DataUtilities
    {
        public static object GetValue(object target, string name, bool throwIfMissing, bool includeNonPublic)
        {
            if (target == null || name == null)
                return null;
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | (includeNonPublic ? BindingFlags.NonPublic : 0);
            PropertyInfo property = target.GetType().GetProperty(name, flags);
            if (property != null)
                return property.GetValue(target, null);
            FieldInfo field = target.GetType().GetField(name, flags);
            if (field != null)
                return field.GetValue(target);
            if (throwIfMissing)
                throw new MissingMemberException(target.GetType().FullName, name);
            return null;
        }
    }
}
