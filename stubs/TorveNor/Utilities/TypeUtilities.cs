// Stand-in for the platform framework's type lookup: not the maker's code. Resolves a full or
// assembly-qualified type name, searching the loaded assemblies when the runtime can't.
using System;
using System.Linq;

namespace TorveNor.Utilities
{
    public static partial class TypeUtilities
    {
        public static bool IsNullable(this Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        /// <summary>The element type of an array, the value type of a Nullable, else the type itself.</summary>
        public static Type GetInnerType(this Type type)
        {
            if (type.IsArray)
                return type.GetElementType();
            return type.IsNullable() ? type.GetGenericArguments()[0] : type;
        }

        public static Type FindTypeByFullName(string name, bool searchAllAssemblies)
        {
            if (string.IsNullOrWhiteSpace(name))
                return null;
            Type type = Type.GetType(name, false);
            if (type != null || !searchAllAssemblies)
                return type;
            // The full name ends at the first comma outside generic brackets.
            int depth = 0, end = name.Length;
            for (int i = 0; i < name.Length && end == name.Length; i++)
            {
                if (name[i] == '[') depth++;
                else if (name[i] == ']') depth--;
                else if (name[i] == ',' && depth == 0) end = i;
            }
            string fullName = name.Substring(0, end).Trim();
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName, false)).FirstOrDefault(t => t != null);
        }
    }
}
