// Stand-in for the platform framework's designer attribute for the date and time editor: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class DateTimeEditorAttribute : Attribute
    {
        public DateTimeEditorAttribute()
        {
        }
    }
}
