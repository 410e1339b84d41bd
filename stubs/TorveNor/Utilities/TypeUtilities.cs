// Stand-in for the platform framework's type lookup: not the maker's code. Resolves a full or
// assembly-qualified type name, searching the loaded assemblies when the runtime can't.
using System;
using System.Linq;

namespace TorveNor.Utilities
{
    public static partial class TypeUtilities
    {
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
