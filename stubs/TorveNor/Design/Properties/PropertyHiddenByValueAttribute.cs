// Stand-in for the platform framework's designer attribute that hides a property while another property has (or, with hideOnMatch false, lacks) a value: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public partial class PropertyHiddenByValueAttribute : Attribute
    {
        public PropertyHiddenByValueAttribute(string propertyName, object value, bool hideOnMatch = true)
        {
            PropertyName = propertyName;
            Value = value;
            HideOnMatch = hideOnMatch;
        }

        public string PropertyName { get; private set; }
        public object Value { get; private set; }
        public bool HideOnMatch { get; private set; }
    }
}
