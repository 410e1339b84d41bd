// Stand-in for the platform framework's type lookup: not the maker's code. Looks through the
// assemblies loaded in the application domain.
using System;

namespace TorveNor.Utilities
{
    public static partial class TypeUtilities
    {
        /// <summary>The type with that full name in any loaded assembly; null when none has it.</summary>
        public static Type FindTypeByFullName(string fullName, bool searchAllAssemblies)
        {
            Type type = Type.GetType(fullName, false);
            if (type != null || !searchAllAssemblies)
                return type;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(fullName, false);
                if (type != null)
                    return type;
            }
            return null;
        }
    }
}
