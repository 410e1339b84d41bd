// Stand-in for the platform framework's designer attribute for the folder picker: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class FolderPickerEditorAttribute : Attribute
    {
        public FolderPickerEditorAttribute()
        {
        }
    }
}
