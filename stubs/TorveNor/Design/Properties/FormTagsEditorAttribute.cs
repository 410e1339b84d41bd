// Stand-in for the platform framework's designer attribute for the form tags editor: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class FormTagsEditorAttribute : Attribute
    {
        public FormTagsEditorAttribute()
        {
        }
    }
}
