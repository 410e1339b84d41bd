// Stand-in for the platform framework's designer attribute that hides a property when another property compares to a value: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class PropertyHiddenByValueComparableAttribute : Attribute
    {
        public PropertyHiddenByValueComparableAttribute(string propertyName, object value, ComparisonType comparison = ComparisonType.Equal)
        {
            PropertyName = propertyName;
            Value = value;
            Comparison = comparison;
        }

        public string PropertyName { get; private set; }
        public object Value { get; private set; }
        public ComparisonType Comparison { get; private set; }
    }
}
