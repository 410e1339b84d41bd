// Stand-in for the platform framework's description of a .NET data type: not the maker's code.
using System;
using TorveNor.Utilities;

namespace TorveNor.Design.Flow.Mapping
{
    public partial class DecisionsNativeType : DecisionsType
    {
        public string SilverlightAssemblyQualifiedName { get; set; }

        public Type ToNativeType()
        {
            return TypeUtilities.FindTypeByFullName(FullName, true);
        }
    }
}
