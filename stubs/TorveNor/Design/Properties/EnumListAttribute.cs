// Stand-in for the platform framework's designer attribute that edits a list of enum values: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class EnumListAttribute : Attribute
    {
        public EnumListAttribute(Type enumType)
        {
            EnumType = enumType;
        }

        public Type EnumType { get; private set; }
    }
}
