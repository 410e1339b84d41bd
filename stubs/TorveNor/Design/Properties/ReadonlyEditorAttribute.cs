// Stand-in for the platform framework's designer attribute that shows a property read-only: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class ReadonlyEditorAttribute : Attribute
    {
        public ReadonlyEditorAttribute()
        {
        }
    }
}
