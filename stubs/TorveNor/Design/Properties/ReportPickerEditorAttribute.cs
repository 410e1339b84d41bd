// Stand-in for the platform framework's designer attribute for the report picker: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class ReportPickerEditorAttribute : Attribute
    {
        public ReportPickerEditorAttribute()
        {
        }
    }
}
