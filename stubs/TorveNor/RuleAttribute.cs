// Stand-in for the platform framework's base of validation rule attributes: not the maker's code.
// ValidationEngine calls RunRule with each marked member's name, owner and value.
using System;

namespace TorveNor
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public abstract partial class RuleAttribute : Attribute
    {
        public abstract ValidationIssue[] RunRule(string name, object owningObject, object value);
    }
}
