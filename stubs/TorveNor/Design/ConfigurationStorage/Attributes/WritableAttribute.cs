// Stand-in for the platform's configuration-storage marker: not the maker's code. Marks a class
// whose instances the platform stores and lets users edit.
using System;

namespace TorveNor.Design.ConfigurationStorage.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public partial class WritableAttribute : Attribute
    {
    }
}
