// Stand-in for the platform framework's designer attribute that hides a property from the property grid: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class PropertyHiddenAttribute : Attribute
    {
        public PropertyHiddenAttribute()
        {
        }
    }
}
