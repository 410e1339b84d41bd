// Stand-in for the platform framework's designer attribute for the type picker: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class TypePickerEditorAttribute : Attribute
    {
        public TypePickerEditorAttribute(TypeCategory category)
        {
            Category = category;
        }

        public TypeCategory Category { get; private set; }
    }
}
