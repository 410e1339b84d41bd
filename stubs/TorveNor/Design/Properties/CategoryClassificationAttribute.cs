// Stand-in for the platform framework's designer attribute that orders a category of the property grid: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class CategoryClassificationAttribute : Attribute
    {
        public CategoryClassificationAttribute(int order, params string[] names)
        {
            Order = order;
            Names = names;
        }

        public int Order { get; private set; }
        public string[] Names { get; private set; }
    }
}
