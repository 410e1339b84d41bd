// Stand-in for the platform framework's designer attribute that embeds an object's properties in the grid: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class EmbeddedEditorAttribute : Attribute
    {
        public EmbeddedEditorAttribute()
        {
        }

        public bool HideTopCategory { get; set; }
    }
}
