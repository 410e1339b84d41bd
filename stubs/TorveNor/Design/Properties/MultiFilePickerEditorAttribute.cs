// Stand-in for the platform framework's designer attribute for the multiple file picker: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class MultiFilePickerEditorAttribute : Attribute
    {
        public MultiFilePickerEditorAttribute()
        {
        }
    }
}
