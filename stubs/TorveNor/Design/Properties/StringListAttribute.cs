// Stand-in for the platform framework's designer attribute naming the property that lists the choices of a string property: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class StringListAttribute : Attribute
    {
        public StringListAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }
}
