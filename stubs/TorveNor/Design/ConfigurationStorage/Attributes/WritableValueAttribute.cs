// Stand-in for the platform framework's attribute that marks a member the object graph serializer writes and reads back under its name: not the maker's code.
using System;

namespace TorveNor.Design.ConfigurationStorage.Attributes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public partial class WritableValueAttribute : Attribute
    {
        public WritableValueAttribute()
        {
        }
    }
}
