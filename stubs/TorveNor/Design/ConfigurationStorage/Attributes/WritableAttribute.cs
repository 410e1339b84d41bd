// Stand-in for the platform framework's attribute that marks a type the object graph serializer writes: not the maker's code.
using System;

namespace TorveNor.Design.ConfigurationStorage.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
    public partial class WritableAttribute : Attribute
    {
        public WritableAttribute()
        {
        }
    }
}
