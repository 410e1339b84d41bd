// Stand-in for the platform framework's rule that a property must have a value: not the maker's
// code. Null, a blank string and an empty array count as missing.
using System.Collections;

namespace TorveNor.Design.Properties
{
    public partial class RequiredPropertyAttribute : RuleAttribute
    {
        public RequiredPropertyAttribute(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }

        public override ValidationIssue[] RunRule(string name, object owningObject, object value)
        {
            bool missing = value == null || (value is string && string.IsNullOrWhiteSpace((string)value))
                || (value is ICollection && ((ICollection)value).Count == 0);
            if (!missing)
                return new ValidationIssue[0];
            return new[] { new ValidationIssue(owningObject, Message, null, BreakLevel.Fatal, name) };
        }
    }
}
