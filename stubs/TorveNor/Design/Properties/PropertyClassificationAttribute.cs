// Stand-in for the platform framework's designer attribute that places a property in the property grid (order, label, categories): not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class PropertyClassificationAttribute : Attribute
    {
        public PropertyClassificationAttribute(string name) : this(0, name) { }

        public PropertyClassificationAttribute(int order, string name, params string[] categories)
        {
            Order = order;
            Name = name;
            Categories = categories;
        }

        public PropertyClassificationAttribute(string[] categories, string name, int order) : this(order, name, categories) { }

        public PropertyClassificationAttribute(string[] categories, int order) : this(order, null, categories) { }

        public int Order { get; private set; }
        public string Name { get; private set; }
        public string[] Categories { get; private set; }
    }
}
