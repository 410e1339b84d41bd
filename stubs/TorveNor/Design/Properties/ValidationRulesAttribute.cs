// Stand-in for the platform framework's class attribute that marks a type whose members carry validation rules: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class ValidationRulesAttribute : Attribute
    {
        public ValidationRulesAttribute()
        {
        }
    }
}
