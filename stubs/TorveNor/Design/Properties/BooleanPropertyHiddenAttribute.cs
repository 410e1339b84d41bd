// Stand-in for the platform framework's designer attribute that hides a property by a boolean property of the same object: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class BooleanPropertyHiddenAttribute : Attribute
    {
        public BooleanPropertyHiddenAttribute(string propertyName, bool hideWhen = true)
        {
            PropertyName = propertyName;
            HideWhen = hideWhen;
        }

        public string PropertyName { get; private set; }
        public bool HideWhen { get; private set; }
    }
}
